// Stand-in for iTween, a free Unity asset that is not on NuGet: Hash, and MoveTo with "y" and "easetype"
// (easeOutQuint), moving the object's y there over iTween's default 1 s. Written from the scripts' calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutQuint
	}

	private const float DEFAULT_TIME = 1.0F;

	private float m_startY;
	private float m_targetY;
	private float m_elapsed;

	public static Hashtable Hash(params object[] p_args)
	{
		Hashtable table = new Hashtable();
		for (int idx = 0; idx + 1 < p_args.Length; idx += 2)
		{
			table[p_args[idx]] = p_args[idx + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject p_target, Hashtable p_args)
	{
		Destroy(p_target.GetComponent<iTween>());
		iTween tween = p_target.AddComponent<iTween>();
		tween.m_startY = p_target.transform.position.y;
		tween.m_targetY = Convert.ToSingle(p_args["y"]);
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		float progress = Math.Min(1.0F, m_elapsed / DEFAULT_TIME);
		float eased = 1.0F - (float)Math.Pow(1.0F - progress, 5);
		Vector3 position = transform.position;
		position.y = m_startY + (m_targetY - m_startY) * eased;
		transform.position = position;
		if (progress >= 1.0F) Destroy(this);
	}
}
