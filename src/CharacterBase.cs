/*
 * Drives a UI character sprite and the small pop-up effects shown around it. Awake caches the
 * sprite and CharacterAnimation. Start then trims the sprite name into an animation prefix, starts
 * the frame animation after a random delay, and builds tween lists parallel to the effect objects
 * set in the inspector. Exp and money pop-ups are scheduled with Invoke. Each one takes the next
 * slot in a rotating pool, and a coroutine resets and hides it 0.8 seconds later. The hard-work
 * effect is a single on/off state: ShowHardWorkAni plays it, and further calls are ignored until
 * OnFinishedHardWorkAni resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterBase : MonoBehaviour {
	/// <summary>
	/// Each entry is one reusable pop-up slot. Start reads its TweenAlpha children and its
	/// TweenPosition, so the order of this list fixes the slot order.
	/// </summary>
	public List<GameObject> expAniList;
	public List<GameObject> moneyAniList;
	public List<UISprite> hardWorkAniList;
	
	protected UISprite m_charSprite;
	protected CharacterAnimation m_charCA;
	protected string m_charImgPath = string.Empty;
	
	/// <summary>
	/// Set by ShowHardWorkAni and cleared only by OnFinishedHardWorkAni.
	/// </summary>
	private bool m_isShowHardWork;
	/// <summary>
	/// Next slot to play. It wraps to 0 after the last slot, so the slots are reused in a ring.
	/// </summary>
	private int m_gainExpAniIndex;
	private int m_gainMoneyAniIndex;
	/// <summary>
	/// Parallel to expAniList: entry i holds the tweens of expAniList[i]. It is filled in Start, so
	/// pop-ups shown before Start have no tweens to reset.
	/// </summary>
	private List<TweenAlpha[]> m_expTAList = new List<TweenAlpha[]>();
	private List<TweenPosition> m_expTPList = new List<TweenPosition>();
	private List<TweenAlpha[]> m_moneyTAList = new List<TweenAlpha[]>();
	private List<TweenPosition> m_moneyTPList = new List<TweenPosition>();
	private List<TweenAlpha> m_hardWorkTAList = new List<TweenAlpha>();
	private List<TweenPosition> m_hardWorkTPList = new List<TweenPosition>();
        
	protected virtual void Awake(){
		m_charSprite = transform.GetComponent<UISprite>();
		m_charCA = transform.GetComponent<CharacterAnimation>();

		m_charSprite.MakePixelPerfect_x5();
	}

	protected void Start () {
		// Drops the last two characters of the sprite name, so "hero_01" becomes "hero_". This
		// prefix is later handed to CharacterAnimation, and a name shorter than two characters
		// throws. It relies on Awake having already set m_charSprite.
		m_charImgPath = m_charSprite.spriteName.Substring(0, m_charSprite.spriteName.Length - 2);
		
		// Staggered character animation
		Invoke("StartCharacterAnimation", Random.Range(0.0f, 1.0f));
		
		// Gain exp animation list
		for (int i = 0; i < expAniList.Count; i++){
			GameObject expAni = expAniList[i];
			TweenAlpha[] ta = expAni.GetComponentsInChildren<TweenAlpha>();
			m_expTAList.Add(ta);
			
			TweenPosition tp = expAni.GetComponent<TweenPosition>();
			m_expTPList.Add(tp);
		}
		
		// Gain money animation list
		for (int i = 0; i < moneyAniList.Count; i++){
			GameObject moneyAni = moneyAniList[i];
			TweenAlpha[] ta = moneyAni.GetComponentsInChildren<TweenAlpha>();
			m_moneyTAList.Add(ta);
			
			TweenPosition tp = moneyAni.GetComponent<TweenPosition>();
			m_moneyTPList.Add(tp);
		}
		
		// Hard work animation
		for (int i = 0; i < hardWorkAniList.Count; i++){
			UISprite hardWorkAni = hardWorkAniList[i];
			TweenAlpha ta = hardWorkAni.gameObject.GetComponent<TweenAlpha>();
			m_hardWorkTAList.Add(ta);
			
			TweenPosition tp = hardWorkAni.gameObject.GetComponent<TweenPosition>();
			m_hardWorkTPList.Add(tp);
		}
	}
	
	public void ChangeCharImg(string path){
		UISprite charUISprite = transform.GetComponent<UISprite>();
		charUISprite.spriteName = path;
	}
	
	/// <summary>
	/// Reached only by name through Invoke in Start, so renaming this method breaks the call
	/// without a compile error.
	/// </summary>
	private void StartCharacterAnimation(){
		m_charCA.enabled = true;
		m_charCA.namePrefix = m_charImgPath;
	}

	// Animation
	public void ShowGainExpAni(int exp){
		// 空き Animation がない場合
		if (m_gainExpAniIndex >= expAniList.Count){
			return;
		}
		
		// Animation start
		System.Action<float> StartShowGainExpAni = delegate(float time) {
			// The string must match the method name PalyGainExpAni exactly, or Invoke does
			// nothing.
			Invoke("PalyGainExpAni", time);
		};
		
		// Schedules one pop-up per point, spaced 0.6 s apart: exp 3 plays at 0, 0.6 and 1.2 s. A
		// value of zero or less schedules none.
		for (int i = 0; i < exp; i++){
			float second = i * 0.6f;
			StartShowGainExpAni(second);
		}
	}
	
	// Gain exp Animation 再生
	private void PalyGainExpAni(){
		GameObject expAni = expAniList[m_gainExpAniIndex];
		if (expAni == null){
			return;
		}
		expAni.SetActive(true);
		
		UILabel numberLabel = expAni.GetComponentInChildren<UILabel>();
		if (numberLabel != null){
			numberLabel.gameObject.SetActive(false);
		}
		
		// Animation を止める
		StartCoroutine(StopGainExpAni(m_gainExpAniIndex));
		
		// Gain exp Animation 再生済カウント
		m_gainExpAniIndex++;
		
		// 全部のアニメションを再生済の場合、再起用するためインデックスリセットする
		if (m_gainExpAniIndex >= expAniList.Count){
			m_gainExpAniIndex = 0;
		}
	}
	
	private IEnumerator StopGainExpAni(int gainExpAniIndex){
		// Each pop-up stays visible for 0.8 s and new ones start 0.6 s apart, so two consecutive
		// slots are on screen together for 0.2 s.
		yield return new WaitForSeconds(0.8f);
		if (m_gainExpAniIndex < expAniList.Count){
			TweenAlpha[] taArray = m_expTAList[gainExpAniIndex];
			foreach (TweenAlpha ta in taArray){
				if (ta == null){
					continue;
				}
				// Rewinds the tween so the next play of this slot starts from its beginning
				// values.
				ta.ResetToBeginning();
			}
			TweenPosition tp = m_expTPList[gainExpAniIndex];
			if (tp != null){
				tp.ResetToBeginning();
			}
			GameObject expAni = expAniList[gainExpAniIndex];
			if (expAni != null){
				expAni.SetActive(false);
			}
		}
	}
	
	public void ShowGainMoneyAni(int money){
		// 昇進待ち状態の場合 Gain Money Animation 表示しない
		if (Singleton<GameManager>.instance.isNoMoneyToPromotion){
			return;
		}
		
		// Animation start
		System.Action<float> StartGainMoneyAni = delegate(float time) {
			Invoke("PalyGainMoneyAni", time);
		};
		
		for (int i = 0; i < money; i++){
			float second = i * 0.6f;
			StartGainMoneyAni(second);
		}
	}
	
	// Gain money Animation 再生
	private void PalyGainMoneyAni(){
		// 空き Animation がない場合
		if (m_gainMoneyAniIndex >= moneyAniList.Count){
			return;
		}
		GameObject moneyAni = moneyAniList[m_gainMoneyAniIndex];
		if (moneyAni == null){
			return;
		}
		moneyAni.SetActive(true);
		
		UILabel numberLabel = moneyAni.GetComponentInChildren<UILabel>();
		if (numberLabel != null){
			numberLabel.gameObject.SetActive(false);
		}
		
		// Animation を止める
		StartCoroutine(StopGainMoneyAni(m_gainMoneyAniIndex));
		
		// Gain money Animation 再生済カウント
		m_gainMoneyAniIndex++;
		
		// 全部のアニメションを再生済の場合、再起用するためインデックスリセットする
		if (m_gainMoneyAniIndex >= moneyAniList.Count){
			m_gainMoneyAniIndex = 0;
		}

		// Random.Range with int bounds excludes the upper bound, so each of the three coin sounds
		// is picked with equal chance.
		int random = Random.Range(0, 3);
		switch (random){
		case 0:
			SoundManager.instance.PlayEffect(eEffectSoundType.Coin1);
			break;
		case 1:
			SoundManager.instance.PlayEffect(eEffectSoundType.Coin2);
			break;
		case 2:
			SoundManager.instance.PlayEffect(eEffectSoundType.Coin3);
			break;
		}
	}

	// 指定した Animation を止める
	private IEnumerator StopGainMoneyAni(int gainMoneyAniIndex){
		yield return new WaitForSeconds(0.8f);
		if (m_gainMoneyAniIndex < moneyAniList.Count){
			TweenAlpha[] taArray = m_moneyTAList[gainMoneyAniIndex];
			foreach (TweenAlpha ta in taArray){
				if (ta == null){
					continue;
				}
				ta.ResetToBeginning();
			}
			TweenPosition tp = m_moneyTPList[gainMoneyAniIndex];
			if (tp != null){
				tp.ResetToBeginning();
			}
			GameObject moneyAni = moneyAniList[gainMoneyAniIndex];
			if (moneyAni != null){
				moneyAni.SetActive(false);
			}
		}
	}
	
	public void ShowHardWorkAni(){
		// 表示中ならそのまま返す
		if (m_isShowHardWork){
			return;
		}
		
		// The flag is set before anything plays, so repeated calls return early until the effect
		// is finished.
		m_isShowHardWork = true;
		for (int i = 0; i < m_hardWorkTAList.Count; i++){
			TweenAlpha ta = m_hardWorkTAList[i];
			if (ta != null){
				ta.PlayForward();
			}
		}
		for (int i = 0; i < m_hardWorkTPList.Count; i++){
			TweenPosition tp = m_hardWorkTPList[i];
			if (tp != null){
				tp.PlayForward();
			}
		}
		for (int i = 0; i < hardWorkAniList.Count; i++){
			UISprite hardWork = hardWorkAniList[i];
			if (hardWork != null){
				hardWork.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Must be called before the effect can show again. It rewinds every tween, hides the sprites,
	/// and sets them to white with zero alpha.
	/// </summary>
	public void OnFinishedHardWorkAni(){
		m_isShowHardWork = false;
		for (int i = 0; i < m_hardWorkTAList.Count; i++){
			TweenAlpha ta = m_hardWorkTAList[i];
			if (ta != null){
				ta.ResetToBeginning();
			}
		}
		for (int i = 0; i < m_hardWorkTPList.Count; i++){
			TweenPosition tp = m_hardWorkTPList[i];
			if (tp != null){
				tp.ResetToBeginning();
			}
		}
		for (int i = 0; i < hardWorkAniList.Count; i++){
			UISprite hardWork = hardWorkAniList[i];
			if (hardWork != null){
				hardWork.gameObject.SetActive(false);
				hardWork.color = new Color(1f,1f,1f,0f);
			}
		}
	}

	
}
