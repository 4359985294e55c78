/*
 * Component holding a public integer cost and an opened flag.
 */
using UnityEngine;

public class MemCost : MonoBehaviour {
	public int 	cost;
	public bool opened;
}
