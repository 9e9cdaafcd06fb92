/*
 * Drives the game's components inside the test process instead of through a separate host: start
 * resets the engine and PlayerPrefs, marks every tutorial step passed and the name created, loads
 * MainMenu and steps six seconds of frames, after which each test builds objects, taps buttons or
 * calls methods directly and checks component fields, labels or the captured debug log. The static
 * log and registered flag are shared by all tests in the class, so registration, the prefs
 * directory and the log redirect happen once per process. One test changes the global screen size
 * and puts it back to 800x480, which other expectations here depend on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts nothing in the game places, the purchase callback that only billing calls, and what the
/// host's screen does not show: run in this process, the start's scenes with the component placed as
/// its code expects.
/// </summary>
public class InProcessTests
{
	/// <summary>
	/// Receives Debug output once start redirects it; start empties it after the menu settles, so a
	/// test's assertions see only the lines its own steps caused.
	/// </summary>
	static readonly StringWriter log = new StringWriter();
	/// <summary>
	/// Set after the first start, so later starts skip the prefs directory, GameStart.register and
	/// the log redirect and only reset the engine and saved values.
	/// </summary>
	static bool registered;

	/// <summary>
	/// Takes extra saved values as key, value pairs; an odd count throws on the last key, since the
	/// loop reads prefs[i + 1].
	/// </summary>
	static void start(params string[] prefs)
	{
		if (!registered)
		{
			// The prefs directory is set before register runs and points at a fresh temporary
			// folder that no host run uses.
			Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", HostRun.newPrefs());
			GameStart.register();
			Debug.output = log;
			registered = true;
		}
		Engine.reset();
		// Time scale goes back to 1 so frames advance at normal speed whatever an earlier test
		// left.
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		// The same baseline as HostRun.player: all eight tutorial steps passed and a name created,
		// so no tutorial step or name prompt interrupts a test.
		for (int i = 0; i < 8; i++) PlayerPrefs.SetInt("haspasstutorial" + i, 1);
		PlayerPrefs.SetInt("hascreatename", 1);
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		PlayerPrefs.Save();
		// The state is put back to Init before MainMenu loads, as on a fresh launch, and six
		// seconds of frames then let the menu finish appearing before the log is cleared.
		GlobalData.gameState = GameState.Init;
		Application.LoadLevel("MainMenu");
		run(6);
		log.GetStringBuilder().Clear();
	}
	/// <summary>
	/// Steps one engine frame at a time while the count is below seconds divided by the frame
	/// length, so a fraction of a frame still costs a whole step and zero seconds steps nothing.
	/// </summary>
	static void run(float seconds) { for (int i = 0; i < seconds / Time.frameLength; i++) Engine.step(); }
	/// <summary>
	/// Presses and then releases the named object through the UI camera, as a finger would, then
	/// runs a tenth of a second so the screen change the click starts has taken place before the
	/// next step.
	/// </summary>
	static void tap(string name)
	{
		GameObject button = GameObject.Find(name);
		UICamera.press(button);
		UICamera.release(button, true);
		run(0.1f);
	}
	static string label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	[Fact]
	public void ScreenAdaptersFitTheLayoutToTheScreen()
	{
		// 1280x720 has a wider aspect than the 800x480 the other tests assume: a plain camera
		// follows the screen at 1.778, while the UI camera keeps 800/480 = 1.667.
		Screen.width = 1280;
		Screen.height = 720;
		try
		{
			start();
			Assert.Equal(1280f / 720f, new GameObject("plain", typeof(Camera)).camera.aspect, 3);
			Assert.Equal(800f / 480f, GameObject.Find("UI Root/Camera").camera.aspect, 3);
			// Only the height changes, to 1280x1024, before TestCamera is added; the orthographic
			// size of 4/3 is expected straight after AddComponent, with no frame run.
			Screen.height = 1024;
			GameObject ortho = new GameObject("ortho", typeof(Camera));
			ortho.camera.orthographic = true;
			ortho.AddComponent<TestCamera>();
			Assert.Equal(4f / 3f, ortho.camera.orthographicSize, 3);
			// 1600x960 is exactly twice 800x480 on both axes, and UIadjustScreen is expected to
			// double every pixelInset field: 10, 20, 100, 50 becomes 20, 40, 200, 100.
			Screen.width = 1600;
			Screen.height = 960;
			GameObject texture = new GameObject("texture", typeof(GUITexture));
			texture.guiTexture.pixelInset = new Rect(10, 20, 100, 50);
			texture.AddComponent<UIadjustScreen>();
			Assert.Equal(new Rect(20, 40, 200, 100), texture.guiTexture.pixelInset);
		}
		finally
		{
			// Restored in finally so a failed assertion cannot leave the odd size for tests such
			// as the device text, which expects 800 x 480.
			Screen.width = 800;
			Screen.height = 480;
		}
	}

	[Fact]
	public void FpsShowsTheRateInGreenAndOnlyOneInstanceLives()
	{
		start();
		GameObject fps = new GameObject("fps", typeof(GUIText), typeof(FPS));
		// Two FPS components live at once; after a second only the first is left, showing the rate
		// as FPS:60.00FPS in green.
		new GameObject("second", typeof(GUIText), typeof(FPS));
		run(1);
		Assert.Null(GameObject.Find("second"));
		Assert.Equal("FPS:60.00FPS", fps.guiText.text);
		Assert.Equal(Color.green, fps.guiText.material.color);
		// After MainMenu is loaded again, an object named FPS is still expected to exist.
		Application.LoadLevel("MainMenu");
		run(1);
		Assert.NotNull(GameObject.Find("FPS"));
	}

	[Fact]
	public void TestDevicesShowsScreenMemoryAndShaderLevel()
	{
		start();
		TestDeveices test = new GameObject("devices", typeof(TestDeveices)).GetComponent<TestDeveices>();
		// The four GUIText fields are filled by reflection before the component's first frame;
		// GetField without flags finds only public fields, so renaming or hiding one gives null
		// and SetValue throws.
		foreach (string field in new[] { "screenSize", "memory", "graphicMemory", "shaderlevel" })
			typeof(TestDeveices).GetField(field).SetValue(test, new GameObject(field, typeof(GUIText)).guiText);
		run(0.1f);
		// The caption and value are joined by " | ", and the size reads the 800x480 left in place
		// by start.
		Assert.Equal("Screen: | 800 x 480", test.screenSize.text);
		Assert.Equal("memory: | " + SystemInfo.systemMemorySize, test.memory.text);
		Assert.StartsWith("shader level: | ", test.shaderlevel.text);
	}

	[Fact]
	public void TempCountTimeTimesTheBikeFromNoughtToAHundred()
	{
		// Owning bike 1 opens Quick Race; the nine seconds cover the loading and countdown before
		// any throttle.
		start("ismotobuy1", "1");
		tap("btQuickGame");
		tap("btTrack0");
		run(9);
		TempCountTime count = new GameObject("count", typeof(TempCountTime)).GetComponent<TempCountTime>();
		foreach (string field in new[] { "addSpeedTimeUI", "brakeTimeUI", "brakeDisUI" })
			typeof(TempCountTime).GetField(field).SetValue(count, new GameObject(field, typeof(GUIText)).guiText);
		// init is called only after the three labels are attached.
		count.init();
		// Throttle is held both by the W key and by pressing btAddSpeed; after eight seconds the
		// label shows the 0--100 time as one digit and two decimals, such as 4.37s.
		Input.SetKey(KeyCode.W, true);
		UICamera.press(GameObject.Find("btAddSpeed"));
		run(8);
		Assert.Matches("0--100km/h Time: [1-9]\\.[0-9]{2}s", count.addSpeedTimeUI.text);
		Input.SetKey(KeyCode.W, false);
		// The throttle button is released with false, unlike in tap, and the brake is then held
		// both ways for six seconds; any positive braking distance passes.
		UICamera.release(GameObject.Find("btAddSpeed"), false);
		UICamera.press(GameObject.Find("btReduceSpeed"));
		Input.SetKey(KeyCode.S, true);
		run(6);
		Input.SetKey(KeyCode.S, false);
		Assert.True(count.brakeDis > 0);
	}

	[Fact]
	public void GuiTextureButtonIsPressedAndClickedByTouch()
	{
		start();
		GameObject button = new GameObject("button", typeof(GUITexture), typeof(Button));
		// The button sits at the screen centre with a 100x50 inset, so on 800x480 it covers x 400
		// to 500 and y 240 to 290, and the touch at 450, 260 falls inside it.
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		button.guiTexture.pixelInset = new Rect(0, 0, 100, 50);
		run(0.1f);
		Input.touches.Add(new Touch { position = new Vector2(450, 260), phase = TouchPhase.Began });
		run(0.1f);
		Assert.True(button.GetComponent<Button>().isEnter);
		// While pressed the texture is dark grey at half alpha; the click returns it to the middle
		// grey 128, 128, 128, 128.
		Assert.Equal((Color)new Color32(64, 64, 64, 128), button.guiTexture.color);
		// The same touch is replaced in place with an Ended phase, so the button sees a lift-off
		// at the same spot.
		Input.touches[0] = new Touch { position = new Vector2(450, 260), phase = TouchPhase.Ended };
		run(0.1f);
		Assert.True(button.GetComponent<Button>().isClick);
		Assert.Equal((Color)new Color32(128, 128, 128, 128), button.guiTexture.color);
	}

	[Fact]
	public void CenterScaleLogsWhenTheCentredChildChanges()
	{
		start();
		GameObject grid = new GameObject("grid", typeof(UICenterOnChild));
		Transform first = new GameObject("first").transform, second = new GameObject("second").transform;
		// Both children are parented before UITestCenterScale is added, so the grid already holds
		// them when the component starts.
		first.parent = grid.transform;
		second.parent = grid.transform;
		grid.AddComponent<UITestCenterScale>();
		run(0.1f);
		grid.GetComponent<UICenterOnChild>().CenterOn(second);
		run(0.1f);
		// Centring on the second child is expected to write a line containing "slide" to the
		// captured log.
		Assert.Contains("slide", log.ToString());
	}

	[Fact]
	public void PurchaseCallbackAddsThePackAndEndsTheSale()
	{
		// Starts with 10 gold and no money, so each pack's effect can be read off: product_2
		// brings gold to 140, product_7 brings money to 5000 and product_13 adds 26000 to make
		// 31000.
		start("shell.gold", "10", "shell.money", "0");
		tap("btCareer");
		Platform platform = GameObject.Find("Platform").GetComponent<Platform>();
		// Called directly, as billing would call it after a payment; the shared top bar's labels
		// are expected to update at once, with no frame run.
		platform.onPurcaseSuccess("product_2");
		Assert.Equal("140", label("UIPublic(Clone)/goldValue"));
		platform.onPurcaseSuccess("product_7");
		Assert.Equal("5000", label("UIPublic(Clone)/moneyValue"));
		platform.onPurcaseSuccess("product_13");
		// The sale pack also marks the sale as bought.
		Assert.True(GameData.hasBuySale);
		Assert.Equal(31000, GameData.currentMoney);
		// Saved and then read back as an int, the stored gold matches the 140 shown.
		PlayerPrefs.Save();
		Assert.Equal(140, PlayerPrefs.GetInt("shell.gold", 0));
	}

	[Fact]
	public void GarageShowsOnlyTheSavedBikeAfterBrowsingAnother()
	{
		start();
		tap("btCareer");
		tap("btTrack0");
		tap("btNext");
		// Escape is held for a single 0.02 second run and then released, which leaves the garage
		// opened on the second bike.
		Input.SetKey(KeyCode.Escape, true);
		run(0.02f);
		Input.SetKey(KeyCode.Escape, false);
		tap("btTrack0");
		run(0.1f);
		// Back in the garage, the platform must hold exactly the player object and
		// motoShow1(Clone), in that order, with no bike left over from the browsing.
		Assert.Equal(new[] { "player", "motoShow1(Clone)" }, MainMenuGameControl.instance.garage.motoShowPlatform.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void StickGrabbedAgainBeforeItSprangBackKeepsSteering()
	{
		// isGravity 0 selects steering by the stick, the same value the pause screen's
		// btJoyStickNormal saves.
		start("ismotobuy1", "1", "isGravity", "0");
		tap("btQuickGame");
		tap("btTrack0");
		run(9);
		GameObject stick = GameObject.Find("joyStick");
		UICamera.press(stick);
		UICamera.drag(stick, new Vector2(60, 0));
		UICamera.release(stick, false);
		run(0.05f);
		// The stick is grabbed again only 0.05 seconds after release, before it has sprung back;
		// dragged to +60 and held for a second, its joyStickPosX must stay above 0.5.
		UICamera.press(stick);
		UICamera.drag(stick, new Vector2(60, 0));
		run(1);
		Assert.True(stick.GetComponent<UIDragButtonSpring>().joyStickPosX > 0.5f);
	}

	[Fact]
	public void CareerWinParticleTakesTheResultsScreensScale()
	{
		start("ismotobuy1", "1");
		tap("btCareer");
		tap("btTrack0");
		tap("btStart");
		run(5);
		UICamera.press(GameObject.Find("btAddSpeed"));
		// Each pair is a sideways tilt and how long it is held, the same lap as RaceTests.oneLap:
		// two 6 second turns at 0.25, with straights of 9.3, 6.5 and 9 seconds.
		foreach (float[] step in new[] { new[] { 0f, 9.3f }, new[] { 0.25f, 6 }, new[] { 0f, 6.5f }, new[] { 0.25f, 6 }, new[] { 0f, 9 } })
		{
			Input.acceleration = new Vector3(step[0], 0, 0);
			run(step[1]);
		}
		// The win particle under the results screen is expected to keep a scale of one.
		Assert.Equal(Vector3.one, GameObject.Find("UIComplete(Clone)/Particle_win(Clone)").transform.localScale);
	}

	[Fact]
	public void DailyBonusEnabledAgainOffersOnlyTodaysSlot()
	{
		start();
		tap("btDailyBonus");
		// Disabling and then enabling the controls must leave only the first of the seven claim
		// buttons enabled, with the other six off.
		UIDailyBonus.instance.disableControl();
		UIDailyBonus.instance.enableControl();
		Assert.Equal(new[] { true, false, false, false, false, false, false }, UIDailyBonus.instance.btGet.Select(b => b.isEnabled));
	}

	[Fact]
	public void CareerListKeepsTheCupOfASecondPlace()
	{
		// A saved rank of 2 for the second level keeps its cup visible in the career list.
		start("levelrank2", "2");
		tap("btCareer");
		Assert.NotNull(GameObject.Find("item02/rankObj/cup"));
	}

	[Fact]
	public void VrRideOpensWithAnOilAheadAndTheEyesApart()
	{
		start();
		tap("btVRMode");
		tap("btOK");
		run(0.1f);
		Assert.Single(VROilPool.instance.usingList);
		// The VR eyes sit 0.032 either side of the camera centre.
		Assert.Equal(-0.032f, GameObject.Find("playerCamera/LeftEye").transform.localPosition.x, 3);
		Assert.Equal(0.032f, GameObject.Find("playerCamera/RightEye").transform.localPosition.x, 3);
	}

	[Fact]
	public void VrOilBoostsTheSpeedForAWhileThenItFallsBack()
	{
		start();
		tap("btVRMode");
		tap("btOK");
		VRCameraController rider = VRCameraController.instance;
		// AI spawning is pushed out to float.MaxValue distance and the sideways drift is set to
		// zero, so nothing but the oil changes the speed; ten seconds is enough to reach maxSpeed
		// exactly.
		rider.spawnAiDisDiffStage = new float[]{float.MaxValue};
		rider.spawnAiDis = float.MaxValue;
		rider.leftOffsetSpeed = 0;
		run(10);
		Assert.Equal(rider.maxSpeed, rider.currentSpeed);
		// An oil five units ahead of the rider lies in its path within the next two seconds.
		VROilPool.instance.setOil(rider.transform.position + Vector3.forward * 5);
		run(2);
		Assert.True(rider.currentSpeed > rider.maxSpeed);
		// After the boost time plus two seconds, the speed is back at maxSpeed exactly.
		run(rider.oilMaxSpeedTime + 2);
		Assert.Equal(rider.maxSpeed, rider.currentSpeed);
	}

	[Fact]
	public void VrPastMaxPoszTheWorldShiftsBackAndTheNextStageApplies()
	{
		start();
		tap("btVRMode");
		tap("btOK");
		run(1);
		VRCameraController rider = VRCameraController.instance;
		// Moves the rider forward by the gap to maxPosz, so its z then equals maxPosz exactly.
		rider.transform.position += Vector3.forward * (VRGameController.instance.maxPosz - rider.transform.position.z);
		run(0.1f);
		// A tenth of a second later the world is expected to have shifted back, leaving z under
		// 10, with road index 1 and the spawn distance taken from stage 1.
		Assert.True(rider.transform.position.z < 10);
		Assert.Equal(1, VRGameController.instance.currentRoadIndex);
		Assert.Equal(rider.spawnAiDisDiffStage[1], rider.spawnAiDis);
	}
}
