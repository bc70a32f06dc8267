/*
 * Fills the attached popup list with the known localization languages and selects the current one
 * during Awake. The change handler is added in Start, after that first Refresh, and copies each
 * newly picked popup value into Localization.language.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]

public class LanguageSelection : MonoBehaviour
{
	private UIPopupList mList;

	private void Awake()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	private void Start()
	{
		EventDelegate.Add(mList.onChange, delegate()
		{
			Localization.language = UIPopupList.current.value;
		});
	}

  /// <summary>
  /// Does nothing until Awake has cached the list and known languages exist. Otherwise it rebuilds
  /// the items from scratch, so repeated calls leave no duplicate entries.
  /// </summary>
  public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}
	}
}
