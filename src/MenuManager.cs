using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one menu screen at a time. The scene sets screens[(int)state] for each state it has;
/// LoadMenu remembers the screen it leaves so OnBack can return to it.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public enum MenuStates
	{
		MAINMENU,
		CHARACTERSELECTION,
		MODE,
		LEVELSELECTION,
		LOADING,
		RATEUS,
		POPUP,
		LEVELCOMPLETE,
		VICTORY,
		LEVELFAILED,
		FAIL
	}

	public GameObject[] screens = new GameObject[0];
	public Animator killAnimator;

	private Stack<MenuStates> history = new Stack<MenuStates>();

	public void LoadMenu(MenuStates state)
	{
		for (int i = 0; i < screens.Length; i++)
		{
			if (screens[i] != null && screens[i].activeSelf && i != (int)state)
			{
				history.Push((MenuStates)i);
				break;
			}
		}
		Show(state);
	}

	public void OnBack()
	{
		if (history.Count > 0)
		{
			Show(history.Pop());
		}
	}

	public void PlayKillAnimation()
	{
		if (killAnimator != null)
		{
			killAnimator.SetTrigger("Kill");
		}
	}

	private void Show(MenuStates state)
	{
		for (int i = 0; i < screens.Length; i++)
		{
			if (screens[i] != null)
			{
				screens[i].SetActive(i == (int)state);
			}
		}
	}
}
