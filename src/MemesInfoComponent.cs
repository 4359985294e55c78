/*
 * Scene component holding a sounds bundle URL and version, a name and a cost.
 */
using UnityEngine;
using Festi;

public class MemesInfoComponent : SceneComponent 
{
	public string SoundsUrl {get; set;}
	public int SoundsVersion {get; set; }
	public string Name { get; set; }
	public int Cost { get; set; }
}
