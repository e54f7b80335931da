/*
 * Shows or hides each badge object according to one bit of a shared flag word saved in PlayerPrefs
 * under "BadgeFlag". The word is loaded on the first Start or SetBadgeFlag call. SetBadgeFlag
 * changes one bit, saves the word and refreshes every live badge registered in s_allBadges.
 */
using UnityEngine;
using System.Collections.Generic;

public class Badge : MonoBehaviour {
	
	private	static	uint?				s_badgeFlag;

	public	enum	BADGE_FLAG
	{
		BADGE_NOTICE,
		BADGE_HERO,
		BADGE_SPELL,
		BADGE_CHECK_IN,
	};

	public	BADGE_FLAG			m_flag;

	
	private	static	void	LoadSavedFlag()
	{
		s_badgeFlag = (uint)PlayerPrefs.GetInt("BadgeFlag", 0);
	}

	// Use this for initialization
	void Start () {
		if (s_badgeFlag == null) {
			LoadSavedFlag ();
		}
		
		Refresh ();

		// Registered so SetBadgeFlag can refresh it; OnDestroy removes it again.
		s_allBadges.Add (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	void		Refresh()
	{
		bool bShow;
		// The bit index is the enum value, so BADGE_SPELL (2) tests mask 4; a null word leaves
		// temp null, which also shows the badge.
		long? temp = (long?)s_badgeFlag & (1 << (int)m_flag);
		bShow = temp != 0 || temp == null;

		gameObject.SetActive (bShow);
	}

	
	public	static	void		SetBadgeFlag(BADGE_FLAG flag, bool bShow)
	{
		if (s_badgeFlag == null) {
			LoadSavedFlag ();
		}

		uint bitMask = (uint)(1 << (int)(flag));
		if (bShow)
			s_badgeFlag |= bitMask;
		else {
			// Inverting the mask clears only this bit: word 0b1011 cleared for BADGE_HERO (mask
			// 0b10) becomes 0b1001.
			bitMask = ~bitMask;
			s_badgeFlag &= bitMask;
		}

		PlayerPrefs.SetInt ("BadgeFlag", (int)s_badgeFlag.Value);

		foreach (var item in s_allBadges) {
			item.Refresh ();
		}
	}

	private	static	List<Badge>		s_allBadges = new List<Badge>();

	void OnDestroy()
	{
		s_allBadges.Remove (this);
	}
}
