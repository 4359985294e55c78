/*
 * Activates the collected child objects while this object's world y lies strictly between -2 and
 * 2, and deactivates them otherwise. It changes them only when that state flips.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MemVisibility : MonoBehaviour
{
	/// <summary>
	/// Both flags start false, so the first Update always applies one state.
	/// </summary>
	private bool 						isVisible;
	private bool 						isInvisible;
	private List<Transform> 			childs = new List<Transform>();

	void Start ()
	{	
		// GetComponentsInChildren also returns this transform; the parent comparison drops it.
		// Children inactive at Start and any object named "Sprite" are never toggled.
		childs = GetComponentsInChildren<Transform>().Where(x => x.gameObject.transform.parent != transform.parent && x.gameObject.name != "Sprite").ToList(); 
	}

	void Update()
	{
		if(transform.position.y < 2f)
		{
			if(transform.position.y > -2f)
			{
				if(isVisible)
					return;

				foreach(Transform child in childs)
				{
					child.gameObject.SetActive(true);
				}
			
				isVisible = true;
				isInvisible = false;
			}
			else
			{
				if(isInvisible)
					return;

				foreach(Transform child in childs)
				{
					child.gameObject.SetActive(false);
				}

				isVisible = false;
				isInvisible = true;
			}
		}
		else
		{
			if(isInvisible)
				return;

			foreach(Transform child in childs)
			{
				child.gameObject.SetActive(false);
			}

			isVisible = false;
			isInvisible = true;
		}
	}
}
