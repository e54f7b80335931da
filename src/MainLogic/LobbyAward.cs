/*
 * Keeps the latest gold award and the latest medal award, and later AddAwardData calls overwrite
 * each slot. ClearAwards passes their final totals to an optional callback before emptying both
 * slots.
 */
using System;

namespace MainLogic
{
	public class LobbyAward
	{
		public enum AwardType
		{
			Gold_Battle,
			Gold_CheckIn,
			Gold_Treasures,
			Medal_Battle
		}

		public class AwardData
		{
			public int gained;
			public long final;
			public AwardType type;
		}

		private AwardData m_goldAward;
		private AwardData m_medalAward;
		private Action<long?, int?> m_onAwardsClear;

		public Action<long?, int?> OnAwardsClear
		{
			set
			{
				m_onAwardsClear = value;
			}
		}

		public void AddAwardData(AwardType type, int gained, long final)
		{
			switch (type)
			{
				// The three gold sources share one slot, so a check-in award after a battle award
				// replaces it, and type records which one came last.
				case AwardType.Gold_Battle:case AwardType.Gold_CheckIn:case AwardType.Gold_Treasures:
					if (m_goldAward == null)
					{
						m_goldAward = new AwardData ();
					}
					m_goldAward.type = type;
					m_goldAward.gained = gained;
					m_goldAward.final = final;
					break;
				case AwardType.Medal_Battle:
					if (m_medalAward == null)
					{
						m_medalAward = new AwardData ();
					}
					m_medalAward.type = type;
					m_medalAward.gained = gained;
					m_medalAward.final = final;
					break;
				default:
					break;
			}
		}

		public AwardData gold
		{
			get
			{
				return m_goldAward;
			}
		}

		public AwardData medal
		{
			get
			{
				return m_medalAward;
			}
		}

		public void ClearAwards()
		{
			if (m_onAwardsClear != null)
			{
				// A slot that was never filled is passed as null, so the callback can tell "no
				// award" from a total of zero.
				long? gold = null;
				int? medal = null;
				if (m_goldAward != null)
				{
					gold = m_goldAward.final;
				}
				if (m_medalAward != null)
				{
					// The medal total is stored as a long but narrowed to int for the callback.
					medal = (int)m_medalAward.final;
				}
				m_onAwardsClear (gold, medal);
			}

			m_goldAward = null;
			m_medalAward = null;
		}
	}
}
