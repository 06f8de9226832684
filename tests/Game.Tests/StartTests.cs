using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start as the program does it: the scenes of the phone build booted in-process, against the
	/// server stand-in in-process.
	/// </summary>
	[Collection("GameServer")]
	public class StartTests
	{
		/// <summary>
		/// Starts the server stand-in and the game, in a new run folder, and runs the game from the boot
		/// scene (or the debug boot scene, by its "net" button) to the base view of a first guest login.
		/// The caller stops the server.
		/// </summary>
		public static GameServer Boot(bool debug = false)
		{
			string run = Path.Combine(Path.GetTempPath(), "GameRun-" + Guid.NewGuid().ToString("N"));
			GameServer server = new GameServer();
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
			try
			{
				Player.Reset();
				Player.RunFolder = Path.Combine(run, "Client");
				Scenes.Register();
				Player.LoadScene(debug ? Scenes.DebugBoot : Scenes.Boot);
				if (debug)
					Program.Run("button net");
				Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
				Assert.True(RunUntil(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State), Player.Errors.Count > 0 ? Player.Errors[0].ToString() : "");
			}
			catch
			{
				server.Stop();
				Directory.Delete(run, true);
				throw;
			}
			return server;
		}

		/// <summary>
		/// The debug boot scene has no StartLoad, so it loads the tables the game needs itself.
		/// </summary>
		[Fact]
		public void TheDebugBootScenesNetButtonStartsTheGame()
		{
			GuildSpointInfoConfig.Dict = null;
			GameServer server = Boot(true);
			server.Stop();
			Assert.Empty(Player.Errors);
			Player.Reset();
			Directory.Delete(Path.GetDirectoryName(server.DataFolder), true);
		}

		/// <summary>
		/// Runs frames at the pace of the clock, since the server answers on its own threads, until the
		/// condition holds; false after 30 seconds of game time.
		/// </summary>
		public static bool RunUntil(Func<bool> condition)
		{
			return Player.RunUntil(() =>
			{
				Thread.Sleep(5);
				return condition();
			}, 900);
		}
	}
}
