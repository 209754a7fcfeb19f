/*
 * Declares the menu and sub-menu state enums and keeps the current pair in static fields, so any
 * script can read or set them without a reference to this component.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public enum MenuState
	{
		MAIN_MENU,
		INSUFFICIENT_COIN_MENU,
		MAP_MENU,
		TOURNAMENT_MENU,
		SUDDEN_DEATH_MENU,
		VERSUS_MENU,
		SELECTION_MENU,
		CAREER_MENU,
		CLASH_MENU,
		MANAGER,
		LINEUP_MENU,
		ENTRANCE_SELECTION,
		COMBO_SELECTION,
		ZERO,
		PLAYER_CREATE
	};

	public enum SubMenuState
	{
		VERSUS,
		MAIN_MENU,
		CLASH_MENU,
		CUSTOM_PLAYER,
		POST_CUSTOM,
		STORE,
		GYM,
		GAME,
		EPISODE,
		RUMBLE
	};

	public static MenuState state;
	public static SubMenuState subState;

	// Use this for initialization
	void Start()
	{

	}

	public void ChangedState()
	{

	}
}
