/*
 * Picks one of three secretary sprites at random and derives its animation prefix. When ShowText
 * is called, it shows a localized arrival line for three seconds, then hides it and rewinds its
 * tweens.
 */
using UnityEngine;

public class SecretaryCharacter : MonoBehaviour 
{
	public UILabel m_text;

	void Start () 
	{
		UISprite uiSprite = transform.GetComponent<UISprite>();
		if (uiSprite == null)
		{
			Debug.LogWarning("SecretaryCharacter:: Start - sprite is null.");
			return;
		}

		uiSprite.spriteName = string.Format("Character_04_{0:00}_1", Random.Range(1,4));
		uiSprite.MakePixelPerfect_x5();

		CharacterAnimation ca = transform.GetComponent<CharacterAnimation>();
		// Dropping the last two characters strips the "_1" frame suffix, so Character_04_02_1
		// becomes Character_04_02.
		ca.namePrefix = uiSprite.spriteName.Substring(0,uiSprite.spriteName.Length-2);

		m_text.text = Singleton<LocalizeManager>.instance.Get("EmployerInComing");
	}

	public void ShowText()
	{
		m_text.gameObject.SetActive(true);
		Invoke("ResetText", 3f);
	}

	private void ResetText()
	{
		m_text.gameObject.SetActive(false);

		TweenPosition tp = m_text.GetComponent<TweenPosition>();
		if (tp != null)
			tp.ResetToBeginning();

		TweenAlpha ta = m_text.GetComponent<TweenAlpha>();
		if (ta != null)
			ta.ResetToBeginning();
	}
}
