/*
 * Moves an employer figure across the screen in a fixed cycle. It walks in from x = -500 to x =
 * 10, stands for two seconds while a random localized line tweens in, then turns around and walks
 * back out. Update drives the state kept in m_state, and ChangeState resets the step timer, the
 * animation prefix and the text for each new state. StartWalkIn begins the cycle; when the walk
 * out ends, the state returns to None and the finish action runs.
 */
using UnityEngine;

public class EmployerCharacter : MonoBehaviour 
{
	private enum eState
	{
		None = 0,
		WalkIn,
		StandBy,
		WalkOut,

		Count
	}


	public UISprite m_sprite;
	public UILabel m_text;
	public CharacterAnimation m_ch;
	
	private eState	m_state				 = eState.None;	
	/// <summary>
	/// Minimum seconds between walking steps; each step moves by speed times that frame's delta
	/// only, so frames that only add time don't move the figure.
	/// </summary>
	private const float ANI_TAB			 = 0.01f;
	/// <summary>
	/// Seconds the employer stands still with the text shown.
	/// </summary>
	private const float FEVER_TIME		 = 2f;
	private const float ANGLE_TAB 		 = 10f;	
	
	private float m_angle					 = 0f;	
	private float m_moveSpeed				 = 0f;
	private float m_time				 = 0f;
	private float m_passTime			 = 0f;
	
	private System.Action m_finishAction 	 = null;	
	
	private Vector3 m_fromPos			 = Vector3.zero;
	/// <summary>
	/// Walk-in target; only its x is compared, so the employer stops on the first frame where x
	/// reaches 10.
	/// </summary>
	private Vector3 m_toPos				 = new Vector3(10f, 150f, 0f);
	
	private TweenPosition m_tp;
	private TweenAlpha m_ta;
	
	
	private void Start()
	{	
		UISprite uiSprite = transform.GetComponent<UISprite> ();
		if (uiSprite != null)
			uiSprite.MakePixelPerfect_x5();
		
		Vector3 position = transform.localPosition;
		position.x = -500f;
		transform.localPosition = position;

		m_fromPos = position;
		m_moveSpeed = 200f;
		
		m_tp = m_text.GetComponent<TweenPosition>();
		m_ta = m_text.GetComponent<TweenAlpha> ();		
		m_text.gameObject.SetActive (false);
	}
	
	private void Update()
	{
		if (Singleton<GameManager>.instance.isGamePause)
			return;
		
		switch (m_state)
		{
		case eState.WalkIn:			
			Vector3 walkInPos = transform.localPosition;
			if (walkInPos.x < m_toPos.x)
			{
				if (m_time > m_passTime)
				{
					m_angle += ANGLE_TAB;
					if (m_angle > 180f) m_angle = 0f;				
					
					walkInPos.x += m_moveSpeed * Time.deltaTime;
					transform.localPosition = walkInPos;
					
					m_time = Time.deltaTime;
					m_passTime = Time.deltaTime + ANI_TAB;
				}
				else
				{
					m_time += Time.deltaTime;
				}
			}
			else
			{
				ChangeState (eState.StandBy);
			}
			break;
		case eState.StandBy:
			if (m_time > m_passTime)
			{
				ChangeState (eState.WalkOut);
			}
			else
			{
				m_time += Time.deltaTime;
			}
			break;
		
		case eState.WalkOut:
			Vector3 walkOutPos = transform.localPosition;
			if (walkOutPos.x > m_fromPos.x)
			{
				if (m_time > m_passTime)
				{
					m_angle += ANGLE_TAB;
					if (m_angle > 180f) m_angle = 0f;
					
					walkOutPos.x -= m_moveSpeed * Time.deltaTime;
					transform.localPosition = walkOutPos;
					
					m_time = Time.deltaTime;				
					m_passTime = Time.deltaTime + ANI_TAB;
				}
				else
				{
					m_time += Time.deltaTime;
				}			
			}
			else
			{
				// With the state at None, Update does nothing more until StartWalkIn runs again.
				m_state = eState.None;
				if( m_finishAction != null )
					m_finishAction();
			}		
			break;	
		}	
	}
	
	public void StartWalkIn()
	{	
		ChangeState (eState.WalkIn);
	}


	public void SetFinishAction(System.Action action)
	{
		m_finishAction = action;
	}
	
	private void ChangeState(eState state)
	{
		switch (state)
		{
		case eState.WalkIn:
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + ANI_TAB;
			m_ch.namePrefix = "Character_walk_01_09";
			
			Vector3 walkInAngles = transform.localEulerAngles;
			walkInAngles.y = 0f;
			transform.localEulerAngles = walkInAngles;			
			break;
		
		case eState.StandBy:
			m_ch.namePrefix = "Character_01_09";			
			
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + FEVER_TIME;			
			
			// Random.Range with int bounds excludes the upper one, so the pick runs from 1 to
			// employerTextCount; with 3 texts the keys are EmployerText01 to EmployerText03.
			int rand = Random.Range(1, Singleton<GameManager>.instance.etcData.employerTextCount + 1);
			m_text.text = Singleton<LocalizeManager>.instance.Get(string.Format("EmployerText{0:00}", rand));
						
			m_tp.PlayForward();
			m_ta.PlayForward();
			m_text.gameObject.SetActive(true);
			break;
		
		case eState.WalkOut:
			m_ch.namePrefix = "Character_walk_01_09";
			
			Vector3 walkOutAngles = transform.localEulerAngles;
			// A y rotation of 180 mirrors the sprite so it faces left while walking back.
			walkOutAngles.y = 180f;
			transform.localEulerAngles = walkOutAngles;			
			
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + ANI_TAB;			
			
			// Rewinding the tweens lets them play from the start on the next stand-by.
			m_tp.ResetToBeginning();
			m_ta.ResetToBeginning();
			m_text.gameObject.SetActive(false);
			break;
		}	
		
		m_state = state;
	}
}
