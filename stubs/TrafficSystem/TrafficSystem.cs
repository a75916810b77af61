// Stand-in for Traffic System (TS*): the manager, spawner, traffic light and simple car the scripts read and set.
using System;
using UnityEngine;

public class TSMainManager : MonoBehaviour {
}

public class TSTrafficSpawner : MonoBehaviour {
	[Serializable]
	public class TSSpawnVehicles {
		public GameObject model;
	}

	public TSSpawnVehicles[] cars = new TSSpawnVehicles[0];
	public int amount;
	public TSMainManager manager;
}

public class TSTrafficLight : MonoBehaviour {
	public enum LightType { Red, Yellow, Green }

	[Serializable]
	public class TSLight {
		public LightType lightType;
	}

	public TSLight[] lights = new TSLight[0];
	/// <summary>Index into lights of the light now lit.</summary>
	public int lightToPlay;
}

public class TSSimpleCar : MonoBehaviour {
	public float brake;
}
