/*
 * Persistent singleton that keeps level progress in PlayerPrefs: the chosen own team, the highest
 * unlocked map, the highest unlocked country per map and the best stars per country. Continent
 * indices 0 to 5 map to fixed team code lists, which the reset and unlock-all routines walk to
 * build the same keys the getters read.
 */
using UnityEngine;

public class LevelSelectionManager : MonoBehaviour
{
	[HideInInspector]
	public int selectedMapNumber;
	[HideInInspector]
	public int selectedCountryNumber;
	[HideInInspector]
	public string selectedOponentCountry = string.Empty;
	[HideInInspector]
	public string selectedOwnCountry = string.Empty;
	[HideInInspector]
	public int totalNumberOfMaps = 5;

	private static LevelSelectionManager mInstance = null;

	public static LevelSelectionManager instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// The first instance survives scene loads and becomes the shared instance; any later copy
	/// destroys its own GameObject.
	/// </summary>
	public void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	void Start()
	{
		selectedOwnCountry = selectedOwnTeam();
		Time.timeScale = 1.0f;
	}

	//Team Acquiring methods
	public string[] teamsForContinent(int continent)
	{
		switch (continent)
		{
			case 0:
				return new string[] { "USA", "MEX" };
			case 1:
				return new string[] { "HON", "CRC", "COL", "ECU", "BRA", "CHI", "URU", "ARG" };
			case 2:
				return new string[] { "ALG", "GHA", "NGA", "CIV", "CMR" };
			case 3:
				return new string[] { "AUS" };
			case 4:
				return new string[] { "IRN", "JPN", "KOR" };
			case 5:
				return new string[] { "RUS", "ENG", "NED", "GER", "BEL", "FRA", "SUI", "CRO", "BIH", "ESP", "POR", "ITA", "GRE" };
			default:
				// Unknown continents get two empty names, so loops over this result still run and
				// touch keys built from an empty code.
				return new string[] { string.Empty, string.Empty };
		}
	}
	public string selectedOwnTeam()
	{
		return PlayerPrefs.GetString("SELECTED_OWN_TEAM", string.Empty);
	}
	public void setSelectedOwnTeam(string teamName)
	{
		PlayerPrefs.SetString("SELECTED_OWN_TEAM", teamName);
		PlayerPrefs.Save();
	}

	//Unlocking for Levels and Stars
	public int highestUnlockedMap()
	{
		return PlayerPrefs.GetInt("HIGHEST_UNLOCKED_MAP", 0);
	}
	public void setHighestUnlockedMap(int mapNumber)
	{
		PlayerPrefs.SetInt("HIGHEST_UNLOCKED_MAP", mapNumber);
		PlayerPrefs.Save();
	}

	public int highestUnlockedCountryForMap(int mapNumber)
	{
		return PlayerPrefs.GetInt("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, 0);
	}
	public void setHighestUnlockedCountryForMap(int mapNumber, int countryNumber)
	{
		PlayerPrefs.SetInt("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + mapNumber, countryNumber);
		PlayerPrefs.Save();
	}

	public int getStarsForCountry(string countryName)
	{
		return PlayerPrefs.GetInt("STARS_" + countryName, 0);
	}
	public void setStarsForCountry(string countryName, int stars)
	{
		// Only a higher count is stored, so stars never drop; this setter does not call Save,
		// unlike the others.
		if (stars > getStarsForCountry(countryName))
		{
			PlayerPrefs.SetInt("STARS_" + countryName, stars);
		}
	}

	//Reset
	public void resetLevelData()
	{
		// Clears the fields on the shared instance rather than on this component.
		instance.selectedOwnCountry = string.Empty;
		instance.selectedOponentCountry = string.Empty;
		PlayerPrefs.DeleteKey("HIGHEST_UNLOCKED_MAP");
		PlayerPrefs.DeleteKey("SELECTED_OWN_TEAM");

		// Continents 0 to 5 cover every team list above, with the map index reused as the
		// continent index.
		for (int i = 0; i < 6; i++)
		{
			PlayerPrefs.DeleteKey("HIGHEST_UNLOCKED_COUNTRY_FOR_MAP_" + i);

			string[] countries = teamsForContinent(i);
			for (int j = 0; j < countries.Length; j++)
			{
				PlayerPrefs.DeleteKey("STARS_" + countries[j]);
			}
		}
	}

	public void unlockAllItems()
	{
		setHighestUnlockedMap(5);
		for (int i = 0; i < 6; i++)
		{
			string[] countries = teamsForContinent(i);
			// Unlocks the last country index of each list, e.g. map 5 gets 12 from its 13 teams;
			// stars only rise to 3, never fall.
			setHighestUnlockedCountryForMap(i, countries.Length - 1);
			for (int j = 0; j < countries.Length; j++)
			{
				setStarsForCountry(countries[j], 3);
			}
		}
	}

}
