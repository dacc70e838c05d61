/*
 * Plain data classes for scripted action steps, all derived from an empty BaseAction and holding
 * only public fields with no behavior. A consumer tells the steps apart by their concrete type and
 * reads the fields each one carries.
 */
namespace AnimLog.Script
{
	/// <summary>
	/// Has no members, so it serves only as a common type that lets steps of any kind be held
	/// together.
	/// </summary>
	public class BaseAction {}
	public class Wait_Action:BaseAction{}
	public class Paragraph:BaseAction{}
	public class Indent:BaseAction{}
	public class Space:BaseAction{}
	public class MoveTo:BaseAction{
		/// <summary>
		/// Every StagePosition field starts as a fresh instance, so a newly built step has non-null
		/// positions even if the builder never assigns them.
		/// </summary>
		public StagePosition m_Who=new StagePosition();
		public StagePosition m_To=new StagePosition();
	}
	public class Charge:BaseAction{
		public StagePosition m_Who=new StagePosition();
		public StagePosition m_To=new StagePosition();
		/// <summary>
		/// Defaults to 1.0f, so a Charge built without setting a rate keeps that value.
		/// </summary>
		public float m_Rate=1.0f;
	}
	public class Attack_Blow:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class DamageTypeEffect:BaseAction{
		public StagePosition m_Who=new StagePosition();
		public int m_Type;
	}
	public class ActorFlash:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class SkillEffect:BaseAction{}
	public class Die:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class Fail:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class WSklBk:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class Hospital:BaseAction{
	}
	public class Officer:BaseAction{
	}
	public class Telop:BaseAction{
		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		public string m_String=string.Empty;
	}
	public class Miss:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class TrapSet:BaseAction{
		/// <summary>
		/// TrapDelete and TrapExec carry only a field of this same name.
		/// </summary>
		public int m_Id;
		public int m_Place;
		public int m_Type;
	}
	public class TrapDelete:BaseAction{
		public int m_Id;
	}
	public class TrapExec:BaseAction{
		public int m_Id;
	}
	public class Charge_Trap:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class Bullet_Move_Trap:BaseAction{
		public StagePosition m_From=new StagePosition();
		public int m_Type;
	}
	public class DecoySet:BaseAction{
		public StagePosition m_Who=new StagePosition();
		public StagePosition m_To=new StagePosition();
		public int m_Num;
	}
	public class DecoyDel:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
	public class AlterSet:BaseAction{
		public StagePosition m_Who=new StagePosition();
		public StagePosition m_To=new StagePosition();
	}
	public class AlterDel:BaseAction{
		public StagePosition m_Who=new StagePosition();
	}
}
