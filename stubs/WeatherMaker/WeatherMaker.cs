// Stand-in for Weather Maker (Digital Ruby): the weather script's instance and its sky, configuration, day-night and lightning parts.
using UnityEngine;
using UnityEngine.UI;

namespace DigitalRuby.WeatherMaker {
	/// <summary>The weather root; its parts are component fields (or found on its children).</summary>
	public class WeatherMakerScript : MonoBehaviour {
		public static WeatherMakerScript instance;
		static WeatherMakerScript() { Engine.Resetting += () => { instance = null; }; }

		public WeatherMakerSkySphereScript SkySphereScript;
		public WeatherMakerConfigurationScript ConfigurationScript;
		public WeatherMakerDayNightCycleScript DayNightScript;
		public WeatherMakerThunderAndLightningScript LightningScript;

		void Awake() {
			instance = this;
			if (SkySphereScript == null) SkySphereScript = GetComponentInChildren<WeatherMakerSkySphereScript>();
			if (ConfigurationScript == null) ConfigurationScript = GetComponentInChildren<WeatherMakerConfigurationScript>();
			if (DayNightScript == null) DayNightScript = GetComponentInChildren<WeatherMakerDayNightCycleScript>();
			if (LightningScript == null) LightningScript = GetComponentInChildren<WeatherMakerThunderAndLightningScript>();
		}

		void OnDestroy() { if (instance == this) instance = null; }
	}

	public class WeatherMakerSkySphereScript : MonoBehaviour {
		public GameObject Moon;
		public float DayAmbientIntensity = 1f;
		public Color DayAmbientColor = new Color(1f, 1f, 1f, 1f);
		public float CloudNoiseMultiplier = 1f;
		public Color CloudColor = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>The demo configuration panel: the cloud dropdown and the rain toggle.</summary>
	public class WeatherMakerConfigurationScript : MonoBehaviour {
		public Dropdown CloudDropdown;
		/// <summary>Index of the cloud option in force (the dropdown's value when last applied).</summary>
		public int CloudOption;
		public bool Rain;

		public void CloudToggleChanged() { CloudOption = CloudDropdown.value; }
		public void RainToggleChanged(bool isOn) { Rain = isOn; }
	}

	public class WeatherMakerDayNightCycleScript : MonoBehaviour {
		/// <summary>Seconds since midnight.</summary>
		public float TimeOfDay = 12f * 3600f;
	}

	public class WeatherMakerThunderAndLightningScript : MonoBehaviour {
		public int Strikes;
		public void CallIntenseLightning() { Strikes++; }
	}
}
