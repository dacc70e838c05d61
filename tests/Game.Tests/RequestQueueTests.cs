/*
 * Drives the request queue against a local Server on a free loopback port. Each test builds a
 * ServerWebRequest with Post, which enqueues it, then pumps engine frames with WaitUntil until the
 * queue is idle or the error dialog opens. The constructor starts the server and an empty scene
 * before pointing the player at the server's port, and Dispose shuts the server down after each
 * test. Parse turns each reply's JSON into the CIResponse that the queue's error handling reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The request queue (ServerWebAccessMain) against the server stand-in on a free loopback port.
	public class RequestQueueTests : IDisposable
	{
		readonly Server m_server;

		public RequestQueueTests()
		{
			// Output is set to TextWriter.Null so the server writes nothing while tests run.
			m_server = new Server(Server.FreePort(), Path.Combine(AppContext.BaseDirectory, "seed.json")) { Output = System.IO.TextWriter.Null };
			m_server.Start();
			// The global objects, then a scene with no root, so that nothing else sends requests.
			TestSetup.Start("Empty");
			Engine.RunUntil(() => Application.loadedLevelName == "Empty", 30);
			Player.GamePlayer.UseServer("127.0.0.1:" + m_server.Port);
		}

		public void Dispose() { m_server.Dispose(); }

		static CIResponse Parse(ServerWebRequest req)
		{
			// Only res_code and error_msg are read; a reply missing either key throws
			// KeyNotFoundException from the dictionary lookup.
			var dic = new ServerSimpleJSON(req.stReturn, true).parse() as Dictionary<string, object>;
			return new CIResponse(Convert.ToInt32(dic["res_code"]), Convert.ToString(dic["error_msg"]));
		}

		/// <summary>
		/// The URL is the base URL plus the api name, and a null form becomes an empty WWWForm.
		/// terminator marks the last request of a batch, err receives (type, isFatal), and through
		/// lets a pass-through code reach the caller without the dialog.
		/// </summary>
		ServerWebRequest Post(string api, bool terminator, WWWForm form = null, ServerWebRequest.ErrorDelegate err = null, bool through = false)
		{
			var req = new ServerWebRequest(ServerComWork.stBaseURL + api, form ?? new WWWForm(), ServerComWork.hsHeader, Parse,
				ServerConst.RESPONSE_TYPE.SimPlaybit, terminator, err, through);
			ServerWebAccessMain.Wakeup();
			ServerWebAccessMain.Request(req);
			return req;
		}

		static bool WaitUntil(Func<bool> condition)
		{
			// Polls for at most 10 seconds of wall time, one engine frame and a 1 ms sleep per
			// turn; the condition is checked once more at the end, so a state reached on the last
			// frame still counts.
			var end = DateTime.UtcNow.AddSeconds(10);
			while (!condition() && DateTime.UtcNow < end) { Engine.Frame(); System.Threading.Thread.Sleep(1); }
			return condition();
		}

		[Fact]
		public void ABatchIsAnsweredOnlyWhenItsTerminatorIs()
		{
			// A request not marked as a batch end reaches the server (one log entry), yet after 5
			// more frames the queue is still busy.
			Post("Playbit.do", false);
			WaitUntil(() => m_server.Log.Count == 1);
			Engine.RunUntil(() => false, 5);
			Assert.False(ServerWebAccessMain.IsIdle());
			Post("Playbit.do", true);
			Assert.True(WaitUntil(ServerWebAccessMain.IsIdle));
			// Both responses of the batch are delivered once the terminator's reply arrives.
			Assert.Equal(2, ServerWebAccessMain.GetResponseData().Count);
			Assert.False(ErrorDialog.IsOpen());
		}

		[Fact]
		public void AServerErrorOpensTheDialogAndOkHandsItToTheErrorDelegate()
		{
			bool? fatal = null;
			var form = new WWWForm();
			form.AddField("kc_id", "nobody");
			Post("Auth.do", true, form, (type, isFatal) => fatal = isFatal);
			Assert.True(WaitUntil(ErrorDialog.IsOpen));
			// The delegate has not run while the dialog is open; it runs only after OK is tapped,
			// and then with isFatal true.
			Assert.Null(fatal);
			UnityEngine.Object.FindObjectOfType<ErrorDialog>().TapOK();
			Assert.True(WaitUntil(ServerWebAccessMain.IsIdle));
			Assert.True(fatal);
			Assert.Equal(Api.ErrNoAccount, ServerWebAccessMain.LatestErrorCode);
		}

		[Fact]
		public void MaintenancePassesThroughOnlyWhereTheRequestAllowsIt()
		{
			// With the startup maintenance flag set, StartupCheck answers -4: with through set the
			// code reaches the response list and no dialog opens, while the second post without it
			// opens the dialog.
			m_server.State.Seed["startup"]["maintenance"] = true;
			Post("StartupCheck.do", true, through: true);
			Assert.True(WaitUntil(ServerWebAccessMain.IsIdle));
			Assert.False(ErrorDialog.IsOpen());
			Assert.Equal(-4, ServerWebAccessMain.GetResponseData()[0].res_code);

			Post("StartupCheck.do", true);
			Assert.True(WaitUntil(ErrorDialog.IsOpen));
		}

		[Fact]
		public void AnUnknownPathAnswersAFatalCode()
		{
			bool? fatal = null;
			Post("NoSuchApi.do", true, err: (type, isFatal) => fatal = isFatal);
			Assert.True(WaitUntil(ErrorDialog.IsOpen));
			UnityEngine.Object.FindObjectOfType<ErrorDialog>().TapOK();
			Assert.True(WaitUntil(() => fatal != null));
			Assert.True(fatal);
			// The server logs the path followed by the code it answered, here Server.UnknownApi.
			Assert.Contains("NoSuchApi.do " + Server.UnknownApi, m_server.Log);
		}
	}
}
