/*
 * Shows the number object only for counts of two or more, capping the text at 99.
 */
using UnityEngine;

public class ReinforceNum : MonoBehaviour
{
	public SpriteText			m_textNum;
	public GameObject			m_numObj;
	
	public void	SetStatus(int num)
	{
		if(num >= 2){
			m_numObj.SetActive(true);
			if(num >= 100){
				num = 99;
			}
			m_textNum.Text = num.ToString();
		}
		else{
			m_numObj.SetActive(false);
			m_textNum.Text = "";
		}
	}
}
