/*
 * Forwards a skill id to every handler subscribed through the OnCastSkill event.
 */
using UnityEngine;

public class SkillCaster : MonoBehaviour
{
	public delegate void CastSkillDelegate (int id);

	private CastSkillDelegate m_OnCastSkill;
	public event CastSkillDelegate OnCastSkill {
		add {
			m_OnCastSkill += value;
		}
		remove {
			m_OnCastSkill -= value;
		}
	}

	private void CaskSkill (int id)
	{
		// The call is skipped when no handler is subscribed.
		if (m_OnCastSkill != null)
			m_OnCastSkill (id);
	}
}
