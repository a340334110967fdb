using UnityEngine;

/// <summary>
/// The tabs of the horse information board: one page shown at a time (GambleDefine.HORSE_INFO_INDEX the horse
/// page, GambleDefine.WHR_GAMBLE_RANKING_INDEX the ranking page), and the ranking tab shown only when the
/// ranking is open.
/// </summary>
public class HorseInfoTabToggle : MonoBehaviour
{
	[SerializeField] private GameObject[] _tabs;
	[SerializeField] private GameObject[] _pages;

	private int _nowIndex = Game.Gamble.GambleDefine.HORSE_INFO_INDEX;

	public void ChooseThisTab(int index)
	{
		_nowIndex = index;
		if (_pages == null)
			return;

		for (int i = 0; i < _pages.Length; i++)
		{
			if (_pages[i] != null)
				_pages[i].SetActive(i == index);
		}
	}

	public void SetRankingActive(bool active)
	{
		int ranking = Game.Gamble.GambleDefine.WHR_GAMBLE_RANKING_INDEX;
		if (_tabs != null && ranking < _tabs.Length && _tabs[ranking] != null)
		{
			_tabs[ranking].SetActive(active);
		}

		if (!active && _nowIndex == ranking)
		{
			ChooseThisTab(Game.Gamble.GambleDefine.HORSE_INFO_INDEX);
		}
	}
}
