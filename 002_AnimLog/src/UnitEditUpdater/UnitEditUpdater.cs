using System;
using System.Collections.Generic;

namespace UnitEditUpdater {
	/// <summary>
	/// One server request of the unit edit screen. A subclass stores its parameters, adds its
	/// handlers to SuccessAction and FailureAction and then calls setup(), which hands
	/// RequestDelegate to UnitEditNetwork. The request itself is built when UnitEditNetwork
	/// invokes the delegate.
	/// </summary>
	public abstract class Base {
		private string m_Name = string.Empty;
		private string m_Resource = string.Empty;
		private ServerWebRequest.ErrorDelegate m_ErrorDelegate;

		/// <summary>
		/// Called with the reply when res_code is 0.
		/// </summary>
		protected event Action<Dictionary<string, object>> SuccessAction;
		/// <summary>
		/// Called with the reply when res_code is not 0.
		/// </summary>
		protected event Action<Dictionary<string, object>> FailureAction;

		public Base(string name, string resource, ServerWebRequest.ErrorDelegate errorDelegate) {
			m_Name = name;
			m_Resource = resource;
			m_ErrorDelegate = errorDelegate;
		}

		/// <summary>
		/// Must run last in every subclass constructor. RequestDelegate reads the subclass fields,
		/// so they must be assigned before this call.
		/// </summary>
		protected void setup() {
			UnitEditNetwork.Initalize(RequestDelegate);
		}

		protected abstract ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate);
		private ServerWebRequest RequestDelegate() {
			return requestDelegate(ResponseDelegate, m_ErrorDelegate);
		}
		/// <summary>
		/// Routes the raw response to the success or failure handlers. The error delegate is passed
		/// separately at request time.
		/// </summary>
		private CIResponse ResponseDelegate(ServerWebRequest request) {
			return UnitEditNetwork.ResponseDelegate(request, SuccessAction, FailureAction);
		}
	}

	/// <summary>
	/// The commander awakening menu: CP, DP, awake items and each commander's prices.
	/// </summary>
	public class CommanderAwakeList : Base {
		public CommanderAwakeList(ServerWebRequest.ErrorDelegate errorDelegate,
		                          Action<Dictionary<string, object>> successAction,
		                          Action<Dictionary<string, object>> failureAction) : base("CommanderAwakeList", "commander_awake_list", errorDelegate) {
			if (successAction != null) {
				SuccessAction += successAction;
			}
			if (failureAction != null) {
				FailureAction += failureAction;
			}
			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate) {
			return SimUnitEditUpdater.CommanderAwakeList.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}
}
