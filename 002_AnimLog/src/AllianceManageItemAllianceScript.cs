/*
 * Fills one request row with the requester's job, name, location, comment and level, and hides one
 * of two yes buttons depending on the row type. Taps on the remaining buttons and on the name hand
 * the stored request back through the matching callback given to Init. A tap does nothing when
 * that callback is null.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemAllianceScript : MonoBehaviour
{
	public
	enum Type
	{
		Join = 0,
		Invite,
		Leave,
		BbsJoin
	}
	
	public SystemText_Active2Script	m_TextJob;
	public SystemText_Active2Script	m_TextUserName;
	public SpriteText				m_TextLocation;
	public SpriteText				m_TextLevel;
	public SystemText_Active2Script	m_TextComment;
	public UIButton					m_ButtonYesRed;
	public UIButton					m_ButtonYesYellow;
	public UIButton					m_ButtonNo;

	protected SIM_AllianceManage.Request	m_Request;
	protected Type							m_Type;
	public delegate void Callback(SIM_AllianceManage.Request request);
	private Callback	m_CallbackYes;
	private Callback	m_CallbackNo;
	private Callback	m_CallbackProf;
	
	//--------------------------------------------------------------
	
	public void
	Init(Type type,
		SIM_AllianceManage.Request request,
		Callback cb_yes,
		Callback cb_no,
		Callback cb_prof)
	{
		m_Type		= type;
		m_Request	= request;
		m_CallbackYes  = cb_yes;
		m_CallbackNo   = cb_no;
		m_CallbackProf = cb_prof;
		
		m_TextJob.Text		= request.str_type;
		m_TextUserName.Text	= request.name;
		// Written as (lx,ly), for example (3,7).
		m_TextLocation.Text = string.Format("({0},{1})", request.lx, request.ly);
	
		m_TextComment.Text	= HTMLUtility.ProcessNewLine(request.comment);
		
		string	format =
			MLTable.GetString(1535);
		// The level replaces every [VALUE_01] in the localized template; for example, level 12
		// puts "12" in each placeholder.
		string	wwork = format.Replace("[VALUE_01]", request.level.ToString() );
		m_TextLevel.Text	= wwork;
		
		SetButtonState();
	}
	
	private void
	SetButtonState()
	{
		// Invite hides the red yes button and keeps the yellow one. Every other type, including
		// values outside the enum, hides the yellow one and keeps the red. Each hide clears the
		// control flag, deactivates the object, clears the color, and turns off the component,
		// renderer and collider.
		switch (m_Type) {
			case Type.Join:
			case Type.Leave:
			case Type.BbsJoin:
			default:
				m_ButtonYesYellow.controlIsEnabled = false;
				m_ButtonYesYellow.gameObject.SetActive(  false );
				m_ButtonYesYellow.Color			= Color.clear;
				m_ButtonYesYellow.enabled		= false;
				m_ButtonYesYellow.renderer.enabled	= false;
				m_ButtonYesYellow.collider.enabled	= false;
				break;

			case Type.Invite:
				m_ButtonYesRed.controlIsEnabled = false;
				m_ButtonYesRed.gameObject.SetActive(  false );
				m_ButtonYesRed.Color			= Color.clear;
				m_ButtonYesRed.enabled		= false;
				m_ButtonYesRed.renderer.enabled	= false;
				m_ButtonYesRed.collider.enabled	= false;
				break;
		}
	}
	
	// Called from inspector
	private void
	TapYes()
	{
		if (m_CallbackYes != null) {
			m_CallbackYes(m_Request);
		}
	}

	// Called from inspector
	private void
	TapNo()
	{
		if (m_CallbackNo != null) {
			m_CallbackNo(m_Request);
		}
	}

	// Called from inspector
	private void
	TapUserName()
	{
		if (m_CallbackProf != null) {
			m_CallbackProf(m_Request);
		}
	}
}
