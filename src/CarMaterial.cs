using UnityEngine;

/// <summary>
/// Names the paint material of a car model, for the garage palette and the level.
/// </summary>
public class CarMaterial : MonoBehaviour {
	public Material CarColorMaterial;
}
