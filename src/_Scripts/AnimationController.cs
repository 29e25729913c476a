/*
 * Drives the clips of the hand model. Awake caches the fingers and hand children plus five finger
 * bones, found by fixed child names. Start plays the init clip on both objects at reduced speed,
 * and the public methods play the hurt, flex and per-finger cut animations. The hand and fingers
 * objects are driven together so their poses stay matched.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {

	/// <summary>
	/// Playback rate for init: a 2 second clip at 0.4 takes 2 / 0.4 = 5 seconds.
	/// </summary>
	private const float INIT_SPEED = 0.4f;
	
	private Transform m_objFingers;
	private Transform m_objHand;

	private Transform m_objPinky;
	private Transform m_objRing;
	private Transform m_objMiddle;
	private Transform m_objIndex;
	private Transform m_objThumb;

	private string m_initAnim = "init"; 
    private string m_hurtAnim = "hurt";

	public enum Finger{
		NONE,
		PINKY,
		RING,
		MIDDLE,
		INDEX,
		THUMB
	}

	void Awake(){
		m_objFingers = transform.FindChild("fingers");
		m_objHand = transform.FindChild("hand");

		Transform bones = m_objFingers.Find("boneArm").Find("bonewrist").Find("Dummy001");
		m_objPinky = bones.Find("Bone012"); 
		m_objRing = bones.FindChild("Bone009"); 
		m_objMiddle = bones.FindChild("Bone003"); 
		m_objIndex = bones.FindChild("Bone006"); 
		m_objThumb = bones.FindChild("Bone026"); 
	}

	void Start () {
		InitAnimation();
	}

	public void InitAnimation(){

		m_objFingers.animation[m_initAnim].speed = INIT_SPEED;
		m_objHand.animation[m_initAnim].speed = INIT_SPEED;

		m_objFingers.animation.Play(m_initAnim);
		m_objHand.animation.Play(m_initAnim);

      	StartCoroutine(WaitAnimationEnd(m_objHand.animation[m_initAnim].length));
	}
	
	public void HurtAnimation(){
		
		m_objFingers.animation.Play(m_hurtAnim);
		m_objHand.animation.Play(m_hurtAnim);
	}

	public void AnimateHandFlex(){
		// Once makes the default clip stop after one pass instead of looping, so
		// IsAnimationPlaying turns false when it ends.
		m_objHand.animation.clip.wrapMode = WrapMode.Once;
		m_objHand.animation.Play();

		m_objFingers.animation.clip.wrapMode = WrapMode.Once;
		m_objFingers.animation.Play();
	}

	public void RewindHandFlex(){
		m_objHand.animation.Rewind("Take 001");
		m_objFingers.animation.Rewind("Take 001");
	}

	/// <summary>
	/// True while either object is still playing, so callers can wait for both to finish.
	/// </summary>
	public bool IsAnimationPlaying(){
		return m_objHand.animation.isPlaying || m_objFingers.animation.isPlaying;
	}

	public void AnimateCutFinger(Finger p_fingerType){
		// NONE, or any other value, plays nothing.
		switch(p_fingerType){
		case Finger.PINKY:
			m_objPinky.animation.Play();
			break;
		case Finger.RING:
			m_objRing.animation.Play();
			break;
		case Finger.MIDDLE:
			m_objMiddle.animation.Play();
			break;
		case Finger.INDEX:
			m_objIndex.animation.Play();
			break;
		case Finger.THUMB:
			m_objThumb.animation.Play();
			break;
		}
	}
	
	private IEnumerator WaitAnimationEnd(float pWaitTime)
       {
           yield return new WaitForSeconds(pWaitTime);
       }
}
