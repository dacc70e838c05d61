/*
 * Sends the commander_awake_exec server request for one commander unique id, with the use_cp and
 * is_retry flags. The constructor stores these values, hooks the caller's success and failure
 * callbacks onto the base SuccessAction and FailureAction, and then calls setup. requestDelegate
 * later passes the stored values to SimUnitEditUpdater.CommanderAwakeExec.CallDelegate.
 */
using System.Collections.Generic;
using System;
using SimUnitEditUpdater;

namespace UnitEditUpdater
{
	public class CommanderAwakeExec : Base
	{
		private bool is_retry;
		private long commander_unique_id = -1;
		private bool use_cp = true;
		public CommanderAwakeExec(ServerWebRequest.ErrorDelegate _error_delegate,Action<Dictionary<string,object>> _success_action,Action<Dictionary<string,object>> _failure_action,long _commander_unique_id,bool _use_cp,bool _is_retry)
		:
			base("CommanderAwakeExec","commander_awake_exec",_error_delegate)
		{
			// These are assigned before setup() runs, so the values are in place for any request
			// it triggers.
			commander_unique_id = _commander_unique_id;
			use_cp = _use_cp;
			is_retry = _is_retry;

			// A null callback is allowed, and the handler then does nothing.
			SuccessAction += (Dictionary<string,object> dict) => {
				if (_success_action != null) {
					_success_action(dict);
				}
				
				return;
			};
			
			FailureAction += (Dictionary<string,object> dict) => {
				if (_failure_action != null) {
					_failure_action(dict);
				}
				return;
			};
			
			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate _response_delegate,ServerWebRequest.ErrorDelegate _error_delegate)
		{
			return SimUnitEditUpdater.CommanderAwakeExec.CallDelegate(
					true,
					_response_delegate,
					_error_delegate,
					commander_unique_id,
					use_cp,
					is_retry
				);
		}
	}
}
