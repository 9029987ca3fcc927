/*
 * Sends a character into its death movement in one of two ways. When TimeBase is set, this happens
 * LifeCycle seconds after Start. When AreaBase is set, it happens on any frame its position is
 * outside LiveArea. Both can be active together.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;

//特定状态下销毁自身的方法
public class DestroySelf : MonoBehaviour 
{
	[Header("基于区域")]
	public bool AreaBase;
	Character character;

	[Header("基于时间")]
	public bool TimeBase = true;

	[Header("最大存活时间")]
	public float LifeCycle = 20f;

	[Header("超过指定区域后销毁自己")]
	public Rect LiveArea = new Rect(-10,-10,50,20);


	void Start()
	{
		// The character is taken from this same GameObject, not from a parent.
		character = GetComponent<Character>();
		if(TimeBase)
		{
			StartCoroutine(WaitForDead());
		}
	}



	IEnumerator WaitForDead()
	{
		yield return new WaitForSeconds(LifeCycle);
		character.SwitchToDeathMovement(false, null, false);
	}



	void Update()
	{
		// Each edge is checked on its own, so a position past a corner requests death twice in one
		// frame. The request repeats every frame while the position stays outside.
		if(AreaBase)
		{
			if(transform.position.x < LiveArea.x)
			{
				character.SwitchToDeathMovement(false, null, false);
			}
			if(transform.position.x > LiveArea.x + LiveArea.width)
			{
				character.SwitchToDeathMovement(false, null, false);
			}
			if(transform.position.y < LiveArea.y)
			{
				character.SwitchToDeathMovement(false, null, false);
			}
			if(transform.position.y > LiveArea.y + LiveArea.height)
			{
				character.SwitchToDeathMovement(false, null, false);
			}
		}
	}
}
