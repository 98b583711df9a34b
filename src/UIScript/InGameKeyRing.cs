/*
 * Repeats a ring effect on an 8-second cycle. When the cycle timer finishes and no effect is
 * running, it shows the root and message, adds the effect after 0.5 s, and after another 1 s hides
 * the message and root and returns to EffStepNone.
 */
using UnityEngine;

public class InGameKeyRing : MonoBehaviour 
{	
	public enum EffStep
	{
		EffStepNone,
		EffStepMsg,
		EffStepEff,
	}
	
	[SerializeField]
	public GameObject objRingEffRoot = null;
	[SerializeField]
	public GameObject objMsg = null;
	[SerializeField]
	public GameObject objEff = null;
	
	private EffStep effStep = EffStep.EffStepNone;
	private ElapsedTimer timer = new ElapsedTimer();
	
	private ElapsedTimer total_timer = new ElapsedTimer();
	
	// Use this for initialization
	void Start () 
	{
		objRingEffRoot.SetActive(false);
		
		total_timer.StartTimer(8.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		total_timer.UpdateFrame(Time.deltaTime);
		if(total_timer.isFinish())
		{
			// A cycle that ends while an effect is still running starts no new one.
			if(effStep == EffStep.EffStepNone)
			{
				objRingEffRoot.SetActive(true);
				objMsg.SetActive(true);
				objEff.SetActive(false);
				timer.StartTimer(0.5f);
				effStep = EffStep.EffStepMsg;
			}
			total_timer.Reset();
		}
		
		switch(effStep)
		{
		case EffStep.EffStepMsg:
			{
				timer.UpdateFrame(Time.deltaTime);
				
				if(timer.isFinish())
				{
					timer.StartTimer(1.0f);
					objEff.SetActive(true);
					effStep = EffStep.EffStepEff;
				}	
			}
			break;
		case EffStep.EffStepEff:
			{
				timer.UpdateFrame(Time.deltaTime);
				
				// Compares the elapsed time of the 1 s timer, so the message is hidden once a full
				// second has passed.
				if(timer.GetCurrentTime() >= 1.0f) // 숨기기
				{
					objMsg.SetActive(false);
				}
				
				if(timer.isFinish())
				{
					objRingEffRoot.SetActive(false);
					effStep = EffStep.EffStepNone;
				}
			}
			break;
		}
	}
}
