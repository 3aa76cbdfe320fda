using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Job 19: the library parts with no scene of their own. The README's "Library parts"
/// examples are the first lines of KxFileLoadsAndCopies and InventorySlotsEquipAndSwap.</summary>
public class LibraryTests
{
	public class Script : MonoBehaviour { }

	[Fact]
	public void KxFileLoadsAndCopies()
	{
		string dir = HostRun.NewData();
		Player.Start(dir);              // a fresh engine, saving in a new folder
		MonoBehaviour script = new GameObject("Files").AddComponent<LibraryTests.Script>();
		string from = Path.Combine(dir, "table.xls"), to = Path.Combine(dir, "copy.xls");
		File.WriteAllText(from, "data");
		string loaded = null, copied = null;
		script.StartCoroutine(KxFile.LoadData("file://" + from, w => loaded = Encoding.UTF8.GetString(w.bytes)));
		script.StartCoroutine(KxFile.CopyData(from, to, w => copied = w.url));
		Player.Step();                  // the WWW is done: loaded == "data", copy.xls holds "data"
		Assert.Equal("data", loaded);
		Assert.Equal(from, copied);
		Assert.Equal("data", File.ReadAllText(to));
		Assert.Equal(KxFile.Type.XLS, KxFile.GetType(to));
		Assert.Equal(KxFile.Type.XLSX, KxFile.GetType("table.Xls"));

		// A missing file: the global KxFile writes nothing and calls back with the error.
		string missing = Path.Combine(dir, "none.xls"), to2 = Path.Combine(dir, "copy2.xls");
		int calls = 0;
		script.StartCoroutine(KxFile.LoadData(missing, w => calls += w.error != null ? 1 : 0));
		script.StartCoroutine(KxFile.CopyData(missing, to2, w => calls += w.error != null ? 1 : 0));
		// KxTool.KxFile alike: its copy writes the target only on success and calls back either way.
		string toolLoaded = null, to3 = Path.Combine(dir, "copy3.xls"), to4 = Path.Combine(dir, "copy4.xls");
		List<string> toolCalls = new List<string>();
		File.WriteAllText(to4, "old");
		script.StartCoroutine(KxTool.KxFile.LoadData(from, w => toolLoaded = Encoding.UTF8.GetString(w.bytes)));
		script.StartCoroutine(KxTool.KxFile.CopyData(from, to3, w => toolCalls.Add("copied " + w.error)));
		script.StartCoroutine(KxTool.KxFile.CopyData(missing, to4, w => toolCalls.Add(w.error)));
		Player.Step();
		Assert.Equal(2, calls);
		Assert.False(File.Exists(to2));
		Assert.Equal("data", toolLoaded);
		Assert.Equal("data", File.ReadAllText(to3));
		Assert.Equal("old", File.ReadAllText(to4));
		Assert.Equal("copied ", toolCalls[0]);
		Assert.Contains("none.xls", toolCalls[1]);
		Assert.Equal(KxTool.KxFile.Type.XLS, KxTool.KxFile.GetType("a.XLS"));
	}

	[Fact]
	public void KxPlayerPrefsReadsVectorsAndRotationsBackUnchanged()
	{
		Player.Start(HostRun.NewData());
		Quaternion turn = Quaternion.Euler(10f, 20f, 30f);
		KxPlayerPrefs.Set("v", new Vector3(1.25f, -0.04f, 3f));
		KxPlayerPrefs.Set("q", turn);
		Quaternion read = KxPlayerPrefs.GetQuaternion("q");
		Assert.Equal(new Vector3(1.25f, -0.04f, 3f), KxPlayerPrefs.GetVector3("v"));
		Assert.Equal(new[] { turn.x, turn.y, turn.z, turn.w }, new[] { read.x, read.y, read.z, read.w });
	}

	/// <summary>A fade starts from silence (in) or from the full volume (out); a pitch-up stops at maxPitch.</summary>
	[Fact]
	public void KxSoundFadesFromTheEndsAndCapsThePitch()
	{
		Player.Start(HostRun.NewData());
		KxSound sound = new GameObject("Music").AddComponent<KxSound>();
		AudioSource source = sound.gameObject.AddComponent<AudioSource>();
		sound.pitchUp.minPitch = 1f;
		sound.Init();
		sound.Playing(1f);
		Player.Step();
		float fadeIn = source.volume;
		sound.Stoping(1f);
		Player.Step();
		Assert.InRange(fadeIn, 0f, 0.05f);
		Assert.InRange(source.volume, 0.95f, 1f);
		for (int i = 0; i < 5; i++) sound.Play(0.2f, KxSound.PlayType.PitchUp);
		Assert.Equal(1.5f, sound.pitchUp.current);
	}

	/// <summary>A scene that cannot be loaded yet is refused, and a later request still loads.</summary>
	[Fact]
	public void KxLoadingLoadsAfterARefusedRequest()
	{
		Player.Start(HostRun.NewData());
		new GameObject("KxLoading").AddComponent<KxLoading>();
		KxEventManager.Instance.Send(UserEventId.Loading, "Fancy06");
		KxEventManager.Instance.Send(UserEventId.Loading, "Title");
		Player.Step();
		Player.Step();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void InventorySlotsEquipAndSwap()
	{
		string dir = HostRun.NewData();
		Player.Start(dir);              // a fresh engine, saving in a new folder
		GameObject hero = Player.BuildFromJson("""
			{"name":"Hero","components":[{"type":"InvEquipment"},{"type":"EquipItems","itemIDs":[65537]},
			 {"type":"InvDatabase","databaseID":1,"items":[{"id16":1,"name":"Sword","slot":"Weapon"},{"id16":2,"name":"Axe","slot":"Weapon"}]}],
			 "children":[{"name":"Hand","components":[{"type":"UIEquipmentSlot","equipment":"","slot":"Weapon","label":"Hand"},{"type":"UILabel"}]},
			  {"name":"Bag","components":[{"type":"InvEquipment"},{"type":"UIEquipmentSlot","equipment":"Bag","slot":"Weapon","label":"Bag"},{"type":"UILabel"}]},
			  {"name":"Equip","components":[{"type":"EquipRandomItem","equipment":""}]}]}
			""");
		Func<string, string> text = path => hero.transform.Find(path).GetComponent<UILabel>().text;
		Action<string> tap = path => hero.transform.Find(path).SendMessage("OnClick");
		Player.Step();                  // EquipItems puts item 1 of database 1 in the hand
		string sword = text("Hand");    // "<quality> Sword"
		tap("Hand");                    // picks the sword up
		tap("Equip");                   // EquipRandomItem puts a random weapon in the hand
		Player.Step();
		string random = text("Hand");
		tap("Hand");                    // the sword goes in, the random weapon is carried
		tap("Bag");                     // and goes in the bag
		Player.Step();                  // the hand shows the sword again, the bag the random weapon
		Assert.EndsWith(" Sword", sword);
		Assert.Matches(" (Sword|Axe)$", random);
		Assert.Equal(sword, text("Hand"));
		Assert.Equal(random, text("Bag"));
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	/// <summary>The effect scripts on the balls, hoops and HUD the host builds for each court react to
	/// goals, props, pause and the end of the round; none may throw in any frame.</summary>
	[Fact]
	public void EffectScriptsRunThroughEveryRoundWithoutAnException()
	{
		string[] rounds =
		{
			"click Menu/Arcade\nwait 2\nclick Dialog_Course5Start/Dialog_Shop_Prop\nclick Dialog_Shop_Prop/Magnet\nclick Dialog_Shop_Prop/Large\n"
				+ "click Dialog_Shop_Prop/Rainbow\nclick Dialog_Shop_Prop/AddBall\nclick Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\n"
				+ "click Dialog_Start_Big_Arcade/OK\nswipe 400 164 400 464\ngoal 4\npress Dialog_Prop/Magnet\npress Dialog_Prop/Large\npress Dialog_Prop/Rainbow\npress Dialog_Prop/AddBall\n"
				+ "goal 8\nclick Hud/Dialog_Pause\nclick Dialog_Pause/Continue\nkey Escape\nclick Dialog_ExitCourse/NO\nwait 40\nclick Dialog_Revive/Exit\nwait 3",
			"click Menu/Survival\nwait 2\nclick Dialog_Course6Start/Dialog_Shop_Prop\nclick Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\n"
				+ "click Dialog_Start_Big_Survival/OK\ngoal 3\npress Dialog_Prop/Magnet\npress Dialog_Prop/Large\npress Dialog_Prop/Rainbow\ngoal 6\nwait 60\n"
				+ "click Dialog_Revive/Exit\nwait 3",
			"click Menu/war\nwait 2\nclick Dialog_Start_Big_War/OK\nwait 5\ngoal BasketballWar1\ngoal BasketballWar2\ngoal 3\nwait 60",
			"click Menu/FancyChapters\nwait 2\nclick Dialog_Fancy/Node0\nclick Dialog_CutDownPower_Fancy/OK\nwait 3\nclick Dialog_Start_Big_Fancy/OK\ngoal 15\nwait 50",
			"click Menu/Course\nwait 3\nclick Dialog_Course1Start/OK\nswipe 340 240 340 540\ngoal 3\nwait 3",
		};
		string[] outputs = Task.WhenAll(Array.ConvertAll(rounds, commands => Task.Run(() =>
		{
			string data = HostRun.NewData();
			File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"),
				"{\"string\":{\"gIsFirstCourse\":\"False\",\"gUserName\":\"a\",\"gLastTime\":\"" + DateTime.Now + "\"}}");
			return HostRun.Run(data, "wait 3\n" + commands);
		}))).Result;
		foreach (string output in outputs)
		{
			Assert.DoesNotContain("error:", output);
			Assert.Matches("windows: .*(Dialog_Account|Dialog_PlayerInfo|Dialog_CourseNote)", HostRun.Last(output));
			Assert.DoesNotMatch(@"(Exception in|   at) (Effect|CFX|DK|KxLine|XNumParticles|SetRenderQueue|AutoRotate|AutoDestorySelf|CongratsParticle|GameEffect)\w*\.", output);
		}
	}

	/// <summary>The war hoop keeps its own small hoop through large-prop events and takes the reward
	/// materials on it; a rotation shake ends where it started; a ground hit lies on a segment.</summary>
	[Fact]
	public void EffectsKeepTheirHoopAndRestAndTheGroundItsSegments()
	{
		Player.Start(HostRun.NewData());
		KxEventManager.Instance.Clear();   // no listeners left from an earlier test's court
		GameObject hoop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("HoopWar"));
		Player.Step();
		KxEventManager.Instance.Send(UserEventId.Effect_Ball_Reward, true);
		Assert.Equal("BasketMat01", hoop.transform.Find("Small/Basket").renderer.sharedMaterials[0].name);
		KxEventManager.Instance.Send(UserEventId.Prop_Large, true);
		KxEventManager.Instance.Send(UserEventId.Prop_Large, false);
		Player.Step();
		Assert.NotNull(hoop.transform.Find("Small"));

		GameObject shaken = new GameObject("Shaken");
		shaken.SetActive(false);
		Effect_Object_Vibratior vibrator = shaken.AddComponent<Effect_Object_Vibratior>();
		vibrator.state = Effect_Object_Vibratior.State.Rotation;
		vibrator.VibDirection = new Vector3(0f, 30f, 0f);
		shaken.SetActive(true);
		for (int i = 0; i < 15; i++) Player.Step();
		Assert.Equal(1f, shaken.transform.localRotation.w, 4);

		GameGround ground = new GameObject("Ground").AddComponent<GameGround>();
		ground.points = new List<Vector3> { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f), new Vector3(0f, 5f, 20f) };
		Assert.Equal(new Vector3(0f, 0f, 5f), ground.Raycast(new Vector3(0f, 10f, 5f), Vector3.down));
	}

	class Plain : KxState<List<string>>
	{
		public string id; public bool takes;
		public override void Enter(List<string> log) { log.Add("+" + id); }
		public override void Execute(List<string> log) { log.Add(id); }
		public override void Exit(List<string> log) { log.Add("-" + id); }
		public override bool OnMessage(List<string> log, object msg) { log.Add(id + "?" + msg); return takes; }
	}

	public class Mono : KxMonoState<List<string>>
	{
		public string id; public bool takes;
		public override void Enter(List<string> log) { log.Add("+" + id); }
		public override void Execute(List<string> log) { log.Add(id); }
		public override void Exit(List<string> log) { log.Add("-" + id); }
		public override bool OnMessage(List<string> log, object msg) { log.Add(id + "?" + msg); return takes; }
	}

	/// <summary>Both machines: a global state enters once; reverting twice swaps back; global states
	/// run first; a message goes to the current state, then to the globals in order until one takes
	/// it. Changing to the current state exits and re-enters it in KxStateMachine only.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void StateMachinesRevertAndPassMessagesOn(bool mono)
	{
		List<string> log = new List<string>();
		dynamic m;
		Func<string, bool, dynamic> state;
		if (mono)
		{
			Player.Start(HostRun.NewData());
			GameObject go = new GameObject("States");
			m = new KxMonoStateMachine<List<string>>(log);
			state = (id, takes) => { Mono s = go.AddComponent<Mono>(); s.id = id; s.takes = takes; return s; };
		}
		else
		{
			m = new KxStateMachine<List<string>>(log);
			state = (id, takes) => new Plain { id = id, takes = takes };
		}
		dynamic g1 = state("g1", false), g2 = state("g2", true), a = state("a", false), b = state("b", true);
		m.SetGlobalState(g1); m.SetGlobalState(g2); m.SetGlobalState(g1);
		m.ChangeState(a); m.ChangeState(b);
		m.RevertToPreviousState();
		Assert.Same(a, m.CurrentState());
		m.RevertToPreviousState();
		Assert.Same(a, m.PreviousState());
		m.ChangeState(b);
		m.Update();
		Assert.True(m.HandleMessage("x"));
		m.ChangeState(a);
		Assert.True(m.HandleMessage("y"));
		m.RemoveGlobalState(g2);
		Assert.False(m.HandleMessage("z"));
		string again = mono ? "" : "-b +b ";
		Assert.Equal("+g1 +g2 +a -a +b -b +a -a +b " + again + "g1 g2 b b?x -b +a a?y g1?y g2?y -g2 a?z g1?z", string.Join(" ", log));
	}
}
