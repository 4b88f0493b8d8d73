using UnityEngine;

/// <summary>
/// Two-frame character animation: while enabled, the UISprite on the same object alternates
/// between namePrefix + "_1" and namePrefix + "_2". Nothing happens until namePrefix is set.
/// </summary>
public class CharacterAnimation : MonoBehaviour
{
	public string namePrefix = string.Empty;

	// Same pace as the Loading screen's character.
	const float FRAME_TIME = 0.4f;

	UISprite m_sprite;
	int m_frame = 1;
	float m_time;

	void Awake()
	{
		m_sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if (m_sprite == null || string.IsNullOrEmpty(namePrefix))
			return;

		m_time += Time.deltaTime;
		if (m_time < FRAME_TIME)
			return;

		m_time = 0f;
		m_frame = (m_frame == 1) ? 2 : 1;
		m_sprite.spriteName = namePrefix + "_" + m_frame;
	}
}
