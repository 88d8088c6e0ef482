// The scenes, built in code as their scene files would hold them: every object with its scripts
// and the inspector values those scripts read. Art is a blank placeholder.
using System;
using UnityEngine;

/// <summary>
/// Builds every scene in code. Register maps each scene name to a builder, and each builder creates
/// the objects, adds the scripts and fills their fields in the order the scripts need.
/// </summary>
public static class Scenes
{
	// Where EmailManager sends: a server on this machine (README: how to start one).
	public static string SmtpHost = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "localhost";
	/// <summary>
	/// Reads the environment once, when the class is first used. An unset SMTP_PORT gives 2525, and
	/// a value that isn't a whole number makes int.Parse throw.
	/// </summary>
	public static int SmtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");

	public static void Register()
	{
		// Clearing first keeps a second Host.Start from adding every entry again.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>("MainMenu", MainMenu));
		// The four revolvers share one builder; only the Colt has its own.
		foreach (string gun in new[] { "Gun_Magnum", "Gun_RagingBull", "Gun_PinkLady", "Gun_Snubnosed" })
			Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(gun, Revolver));
		Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>("Gun_Colt", Colt));
	}

	/// <summary>
	/// The parent is set before SetActive, so an object made with active false starts inactive
	/// under its parent. With no parent it sits at the top level.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the world position and returns the same object, so it can wrap Obj in one expression.
	/// </summary>
	static GameObject At(GameObject go, Vector3 position)
	{
		go.transform.position = position;
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// On a click the button message sends functionName to target. The small collider (radius 0.05)
	/// gives Physics.Raycast something to hit at the object's position.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string functionName, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		go.AddComponent<Collider>().radius = 0.05f;
		return go;
	}

	/// <summary>
	/// The label, often made with no parent, is moved under the field. Each Type then sets the
	/// label's text and sends functionName to receiver.
	/// </summary>
	static GameObject InputField(string name, GameObject parent, UILabel label, GameObject receiver, string functionName)
	{
		GameObject go = Obj(name, parent);
		UIInput input = go.AddComponent<UIInput>();
		input.label = label;
		input.eventReceiver = receiver;
		input.functionName = functionName;
		label.transform.parent = go.transform;
		return go;
	}

	/// <summary>
	/// For a sound that doesn't loop, the length is what ends isPlaying.
	/// </summary>
	static AudioSource Sound(string name, GameObject parent, float length, bool loop = false)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.length = length;
		source.loop = loop;
		return source;
	}

	static TweenAlpha Fade(GameObject go, float from, float to, float duration)
	{
		// Reuses the widget already there, such as a label, or adds a sprite so the alpha has
		// something to act on. The alpha is set to from at once, so Fade(x, 0, 1, ...) leaves x
		// invisible until the tween, disabled here, is played.
		UIWidget widget = go.GetComponent<UIWidget>() ?? go.AddComponent<UISprite>();
		widget.alpha = from;
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	// A camera spot at position, looking at target.
	static Transform View(string name, Vector3 position, Vector3 target)
	{
		GameObject go = At(Obj(name), position);
		// For example, Camera_ChamberControlAngle, at (0, 0, 6) looking at the origin, faces along
		// -z.
		go.transform.rotation = Quaternion.LookRotation(target - position);
		return go.transform;
	}

	static void MainMenu()
	{
		Sound("SoundManager", null, 120, true);
		// UI_ButtonAudio is added after Sound has put the AudioSource on the object, so its Awake
		// finds that source for the static ButtonPressAudio.
		Sound("ButtonSound", null, 0.01f).gameObject.AddComponent<UI_ButtonAudio>();
		EmailManager mail = Obj("Email_Manager").AddComponent<EmailManager>();
		// The mail server comes from the SMTP fields above, and SSL is off for it.
		mail.SmtpHost = SmtpHost;
		mail.SmtpPort = SmtpPort;
		mail.EnableSsl = false;
		Obj("FacebookEventListener").AddComponent<FacebookManagerAndroid>();
		Obj("TwitterEventListener").AddComponent<TwitterManagerAndroid>();

		GameObject root = Obj("UI Root");
		// Only the loading panel starts active; the other panels wait for the scripts below to
		// switch them on.
		GameObject loading = Obj("Loading_Panel", root);
		GameObject rules = Obj("RuleScreen_Panel", root, false);
		GameObject menu = Obj("MainMenu_Panel", root, false);
		GameObject store = Obj("Store_Panel", root, false);
		GameObject credit = Obj("Credit_Panel", root, false);
		GameObject challenge = Obj("Challenge_Panel", root, false);
		GameObject paid = Obj("PaidMedia_Panel", root, false);
		GameObject guns = Obj("GunSelection_Panel", root, false);

		UI_LoadingScreen loadingScreen = loading.AddComponent<UI_LoadingScreen>();
		loadingScreen.RuleScreen_Panel = rules;
		loadingScreen.MainMenu_Panel = menu;
		// The rule screen hands over to the same menu panel as the loading screen.
		rules.AddComponent<UI_RuleScreen>().MainMenu_Panel = menu;

		UI_MainMenu mainMenu = menu.AddComponent<UI_MainMenu>();
		menu.AddComponent<test>();
		mainMenu.Store_Panel = store;
		mainMenu.Credit_Panel = credit;
		mainMenu.Challenge_Panel = challenge;
		// Each menu button is named after the handler it sends, and all of them send to the menu
		// panel, which carries UI_MainMenu and test.
		foreach (string handler in new[] { "Play", "Store", "Credit", "Quit" }) Button(handler, menu, menu, handler);
		mainMenu.DialogBox = Obj("DialogBox", menu, false);
		Label("Dialog_Text", mainMenu.DialogBox, "Quit?");
		Button("Dialog_OK", mainMenu.DialogBox, menu, "Dialog_OK");
		Button("Dialog_Cancel", mainMenu.DialogBox, menu, "Dialog_Cancel");

		store.AddComponent<UI_StoreScreen>().MainMenu_Panel = menu;
		Button("Home", store, store, "Home_btn_MainMenu");
		// The credit panel uses UI_StoreScreen only for its way home: its back button sends the
		// same Home_btn_MainMenu as the store's.
		credit.AddComponent<UI_StoreScreen>().MainMenu_Panel = menu;
		Button("Credit_Back", credit, credit, "Home_btn_MainMenu");

		UI_ChallengeScreen challengeScreen = challenge.AddComponent<UI_ChallengeScreen>();
		challengeScreen.PaidMedia_Panel = paid;
		challengeScreen.Gunselection_Panel = guns;
		Button("PaidMedia_btn", challenge, challenge, "PaidMedia_btn");
		Button("Gunselection_btn", challenge, challenge, "Gunselection_btn");

		UI_PaidMediaScreen media = paid.AddComponent<UI_PaidMediaScreen>();
		media.Challenge_Panel = challenge;
		media.Gunselection_Panel = guns;
		media.PaidMedia_panel = paid;
		foreach (string handler in new[] { "Twitter_btn", "Facebook_btn", "Mail_btn", "Play_btn" }) Button(handler, paid, paid, handler);
		// The YouTube button is kept in a field and starts with the "off" sprite name.
		media.youtubeBtn = Button("Youtube_btn", paid, paid, "Youtube_btn");
		media.youtubeBtn.AddComponent<UISprite>().spriteName = "PaidMedia Screen_Youtube btn_off";
		media.Back_btn = Button("Back_btn", paid, paid, "Back_btn_ChallengeScreen");
		media.facebookLabel = Label("Facebook_Label", paid, "Facebook");
		media.mailLabel = Label("Mail_Label", paid, "Mail");
		media.youtubeTextField = Obj("Youtube_Link", paid, false);
		Obj("Youtube_Background", media.youtubeTextField);
		// The label is built without a parent and moved under the input field by InputField.
		// Typing there sends YoutubeTextField to the paid media panel.
		InputField("Youtube_Input", media.youtubeTextField, Label("Youtube_Label", null, "Enter Youtube link").GetComponent<UILabel>(), paid, "YoutubeTextField");
		media.mailDialogBox = Obj("Mail_Dialog", paid, false);
		media.email_DialogBox = Obj("Mail_Form", media.mailDialogBox);
		media.email_DialogBoxMsg = Label("Mail_Message", media.mailDialogBox, "");
		// The three mail labels are likewise made at the top level, then moved into their input
		// fields under Mail_Form below.
		media.emailidField = Label("UserID_Label", null, "");
		media.passwordField = Label("Password_Label", null, "");
		media.recipentField = Label("Recipient_Label", null, "");
		InputField("Mail_UserID", media.email_DialogBox, media.emailidField.GetComponent<UILabel>(), paid, "EmailidField");
		InputField("Mail_Password", media.email_DialogBox, media.passwordField.GetComponent<UILabel>(), paid, "PasswordField");
		InputField("Mail_Recipient", media.email_DialogBox, media.recipentField.GetComponent<UILabel>(), paid, "RecipentField");

		UI_GunSelectionScreen selection = guns.AddComponent<UI_GunSelectionScreen>();
		selection.Challenge_Panel = challenge;
		selection.MainMenu_Panel = menu;
		selection.Store_Panel = store;
		selection.PaidMedia_Panel = paid;
		// These are parallel arrays: index i pairs a button name with the handler it sends, so the
		// Colt button sends COLTSSA.
		string[] gunNames = { "Magnum", "Colt", "RagingBull", "PinkLady", "Snubnosed" };
		string[] gunHandlers = { "Magnum_button", "COLTSSA", "RagingBull_button", "Pinklady_button", "Snubnosed_button" };
		selection.GunSelection_btn = new GameObject[5];
		selection.gunsBackround = new GameObject[5];
		// Every gun gets a background and a button labelled "Unlocked", and both arrays keep the
		// order of gunNames.
		for (int i = 0; i < 5; i++)
		{
			selection.gunsBackround[i] = Obj(gunNames[i] + "_Background", guns);
			selection.GunSelection_btn[i] = Button(gunNames[i], guns, guns, gunHandlers[i]);
			selection.GunSelection_btn[i].AddComponent<UILabel>().text = "Unlocked";
		}
		selection.ColtLabel = Label("Colt_Label", guns, "Colt SSA");
		selection.RagingBullLabel = Label("RagingBull_Label", guns, "Raging Bull");
		selection.Back_Btn = Button("GunSelection_Back", guns, guns, "");
		selection.dialogBox = Obj("GunSelection_Dialog", guns, false);
		Label("GunSelection_Dialog_Text", selection.dialogBox, "Buy this gun in the store?");
		Button("Dialog_GunSelection_OK", selection.dialogBox, guns, "Dialog_GunSelection_OK");
		Button("Dialog_GunSelection_Cancel", selection.dialogBox, guns, "Dialog_GunSelection_Cancel");
		// A label that starts inactive, holding "Loading...".
		selection.leveldialogBox = Label("Loading_Dialog", guns, "Loading...", false);
	}

	// The in-game UI that the gun controllers instantiate.
	static GameObject GameplayUI()
	{
		GameObject root = Obj("UI_Gameplay");
		UI_Gameplay ui = root.AddComponent<UI_Gameplay>();
		root.AddComponent<RevmobManager>();
		root.AddComponent<AudioSource>().length = 0.01f;

		ui.GunFlash = Obj("GunFlash", root);
		// The flash starts fully visible and fades to 0 over half a second once its tween plays.
		Fade(ui.GunFlash, 1, 0, 0.5f);
		ui.ScreenCrackImage = new GameObject[3];
		// The three crack images all start inactive.
		for (int i = 0; i < 3; i++) ui.ScreenCrackImage[i] = Obj("ScreenCrack_" + i, root, false);
		ui.ScreenCrackOffsetX = 10;
		ui.ScreenCrackOffsetY = 10;
		ui.ScreenCrackLimitX = 200;
		ui.ScreenCrackLimitY = 120;
		// The trigger and proceed buttons start inactive and at alpha 0, then fade in over half a
		// second when played.
		ui.PullTriggerButton = Button("PullTriggerButton", root, root, "PullTrigger", false);
		Fade(ui.PullTriggerButton, 0, 1, 0.5f);
		ui.ProceedButton = Button("ProceedButton", root, root, "Proceed", false);
		Fade(ui.ProceedButton, 0, 1, 0.5f);
		ui.PauseButton = Button("PauseButton", root, root, "Pause");

		ui.Panel_Pause = Obj("Panel_Pause", root, false);
		Label("Restart_Text", ui.Panel_Pause, "Restart");
		Button("Button_Resume", ui.Panel_Pause, root, "Resume");
		Label("Resume_Text", ui.Panel_Pause, "Resume");
		Button("Button_Restart", ui.Panel_Pause, root, "Restart");
		Button("Button_ExitToMenu", ui.Panel_Pause, root, "ExitToMenu");
		Label("ExitToMenu_Text", ui.Panel_Pause, "Exit to menu");
		Button("Button_Tutorial", ui.Panel_Pause, root, "ToggleTutorial");
		Label("Tutorial_Text", ui.Panel_Pause, "Tutorial");
		Obj("Checkbox", ui.Panel_Pause);
		ui.CheckboxTick = Obj("Checkbox_Tick", ui.Panel_Pause);

		// InputBox both takes clicks, sending ClearText, and takes typing. Its UIInput has no
		// receiver, so typing only changes InputText.
		ui.InputBox = Button("InputBox", root, root, "ClearText", false);
		ui.InputText = Label("InputText", ui.InputBox, "Enter Challenge here");
		ui.InputBox.AddComponent<UIInput>().label = ui.InputText.GetComponent<UILabel>();

		ui.GameOverScreen = Obj("GameOverScreen", root, false);
		Label("ChallengeText", ui.GameOverScreen, "");
		ui.LuckyText = Label("LuckyText", root, "You got lucky!");
		// This label is active but at alpha 0 until its one-second fade-in plays.
		Fade(ui.LuckyText, 0, 1, 1);
		ui.Blood = Obj("Blood", root, false);
		ui.Panel_SendingMail = Label("Panel_SendingMail", root, "Sending mail...", false);

		// The tutorial prompts all start inactive.
		ui.Tutorial_OpenCylinder = Label("Tutorial_OpenCylinder", root, "Drag down to open the cylinder", false);
		ui.Tutorial_LoadBullet = Label("Tutorial_LoadBullet", root, "Tap a chamber, or swipe sideways and then down", false);
		ui.Tutorial_CloseCylinder = Label("Tutorial_CloseCylinder", root, "Drag up to close the cylinder", false);
		ui.Tutorial_SpinCylinder = Label("Tutorial_SpinCylinder", root, "Flick to spin, then Proceed", false);
		ui.Tutorial_MoveBarrel = Label("Tutorial_MoveBarrel", root, "Drag to aim, then pull the trigger", false);
		ui.Tutorial_Colt_OpenCover = Label("Tutorial_Colt_OpenCover", root, "Drag down to open the cover", false);
		ui.Tutorial_Colt_LoadBullet = Label("Tutorial_Colt_LoadBullet", root, "Swipe right to load", false);
		ui.Tutorial_Colt_CloseCover = Label("Tutorial_Colt_CloseCover", root, "Drag up to close the cover", false);
		return Engine.MakePrefab(root);
	}

	static AudioScript GameAudio()
	{
		GameObject go = Obj("GameAudio");
		AudioScript audio = go.AddComponent<AudioScript>();
		// Each sound is a child source of GameAudio. All are 0.3 long except the spinning sound
		// (0.5) and the shot (1).
		audio.BulletLoadInChamberSound = Sound("BulletLoadInChamber", go, 0.3f);
		audio.ColtCoverSound = Sound("ColtCover", go, 0.3f);
		audio.ChamberOpenSound = Sound("ChamberOpen", go, 0.3f);
		audio.ChamberClosedSound = Sound("ChamberClosed", go, 0.3f);
		audio.CylinderSpinningSound = Sound("CylinderSpinning", go, 0.5f);
		audio.CylinderStopSound = Sound("CylinderStop", go, 0.3f);
		audio.GunShotSound = Sound("GunShot", go, 1);
		audio.HammerClearChamberSound = Sound("HammerClearChamber", go, 0.3f);
		audio.BulletTakenOutSound = Sound("BulletTakenOut", go, 0.3f);
		return audio;
	}

	static GameObject GunSmoke()
	{
		// The smoke starts inactive and carries only a particle emitter.
		GameObject smoke = Obj("GunSmoke", null, false);
		smoke.AddComponent<ParticleEmitter>();
		return smoke;
	}

	// Aiming: the camera moves with a drag and keeps looking at the barrel.
	static void Barrel(Camera camera)
	{
		BarrelMovement barrel = camera.gameObject.AddComponent<BarrelMovement>();
		// The target is at (0, 0.5, 0), the height of the top chamber and of the firing camera's
		// aim.
		barrel.CameraLookAtTransform = At(Obj("Barrel_Target"), new Vector3(0, 0.5f, 0)).transform;
		barrel.speed = 0.1f;
	}

	static Camera MainCamera()
	{
		// The name matters: Camera.main finds the camera by the object name "Main Camera", and
		// Host's tap goes through Camera.main.
		GameObject go = Obj("Main Camera");
		return go.AddComponent<Camera>();
	}

	// Chambers lie 0.5 from the cylinder's axis; the firing chamber is the top one, under
	// BulletDetector.
	static Vector3 Chamber(float angle, float z)
	{
		// Turns (0, 0.5, 0) by angle about z. An angle of 0 gives (0, 0.5), the top; 60 gives
		// about (-0.433, 0.25); -120 gives about (0.433, -0.25), at the lower right.
		Vector3 p = Quaternion.Euler(0, 0, angle) * new Vector3(0, 0.5f, 0);
		return new Vector3(p.x, p.y, z);
	}

	// Magnum, Raging Bull, Pink Lady and Snub-nosed: the cylinder swings out 60 degrees about the
	// frame's pivot below it, and the bullet's pivot turns over the swung-out cylinder's axis.
	static void Revolver()
	{
		// The cylinder comes first, so its firing script starts before GameManager disables it.
		GameObject cylinderFrame = At(Obj("CylinderFrame"), new Vector3(0, -1, 0));
		// At sets the world position, so the cylinder's axis is at the origin, 1 above the frame's
		// pivot at (0, -1, 0).
		GameObject cylinder = At(Obj("Cylinder", cylinderFrame), Vector3.zero);
		cylinder.AddComponent<ChamberWhenFiringController>();
		Camera camera = MainCamera();
		GameObject manager = Obj("GameManager");
		GameManagerScript gun = manager.AddComponent<GameManagerScript>();
		manager.AddComponent<DisplayBulletAnimation>().duration = 0.5f;
		gun.CylinderSwivelOutAngle = 60;
		gun.ScreenSwipeThreshold = 20;

		gun.CylinderFrame = cylinderFrame;
		CylinderFrameControl frame = gun.CylinderFrame.AddComponent<CylinderFrameControl>();
		frame.speed = 1;
		frame.friction = 0.5f;
		frame.lerpSpeed = 60;
		frame.CylinderStoppingSpeed = 0.5f;
		gun.Cylinder = cylinder;
		// This is the cylinder's axis once swung out: (0, -1, 0) plus (0, 1, 0) turned by -60
		// about z, which is about (0.866, -0.5, 0).
		Vector3 swungOut = gun.CylinderFrame.transform.position + Quaternion.Euler(0, 0, -gun.CylinderSwivelOutAngle) * new Vector3(0, 1, 0);

		// The bullet's pivot starts on that axis, 10 in front, and its cartridge sits 0.5 above
		// the pivot.
		gun.Bullet = At(Obj("Bullet"), new Vector3(swungOut.x, swungOut.y, 10));
		ChamberSelection selection = gun.Bullet.AddComponent<ChamberSelection>();
		selection.speed = 6;
		selection.friction = 1;
		selection.lerpSpeed = 10;
		// The flight tween stays disabled until played; when it finishes it sends
		// StartLoadingBullet to the GameManager.
		TweenPosition flight = gun.Bullet.AddComponent<TweenPosition>();
		flight.eventReceiver = manager;
		flight.callWhenFinished = "StartLoadingBullet";
		flight.enabled = false;
		Obj("Cartridge", gun.Bullet).transform.localPosition = Chamber(0, 0);
		// Quad i marks where the bullet's pivot turned to i * 60 seats it while the cylinder is
		// swung out (turned by -60 with its frame).
		selection.Quad = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject quad = Obj("Quad" + i * 60, gun.Cylinder);
			// For example, Quad0 is at angle 60, about (-0.433, 0.25) from the cylinder's axis;
			// turning the cylinder by -60 brings it to the top, where the cartridge at angle 0
			// lies.
			quad.transform.localPosition = Chamber(i * 60 + gun.CylinderSwivelOutAngle, 0.5f);
			// Each quad takes a 0.2 collider, so a ray can pick its chamber.
			quad.AddComponent<Collider>().radius = 0.2f;
			selection.Quad[i] = quad;
		}
		selection.Quad0 = selection.Quad[0];
		selection.Quad60 = selection.Quad[1];
		selection.Quad120 = selection.Quad[2];
		selection.Quad180 = selection.Quad[3];
		selection.Quad240 = selection.Quad[4];
		// Quad360 holds Quad[5], the quad named Quad300.
		selection.Quad360 = selection.Quad[5];

		// The detector is at the top chamber, (0, 0.5, 0).
		gun.BulletDetector = At(Obj("BulletDetector"), Chamber(0, 0)).transform;
		// This spot is on the swung-out axis, 3 in front, between the bullet's start at z 10 and
		// the cylinder.
		gun.BulletOverChamberPosition = At(Obj("BulletOverChamberPosition"), new Vector3(swungOut.x, swungOut.y, 3)).transform;
		gun.BulletInChamberLimit = At(Obj("BulletInChamberLimit"), Vector3.zero).transform;
		gun.Camera_StartingAngle = View("Camera_StartingAngle", new Vector3(0, 4, 14), Vector3.zero);
		gun.Camera_BulletWritingAngle = View("Camera_BulletWritingAngle", new Vector3(0, 6, 9), new Vector3(0, 3, 0));
		gun.Camera_DisplayGun = View("Camera_DisplayGun", new Vector3(5, 1, 5), Vector3.zero);
		gun.Camera_ChamberControlAngle = View("Camera_ChamberControlAngle", new Vector3(0, 0, 6), Vector3.zero);
		gun.Camera_CylinderSpinAngle = View("Camera_CylinderSpinAngle", new Vector3(0, 0, 5), Vector3.zero);
		// The loading view faces the swung-out axis straight on from 6 in front.
		gun.Camera_BulletLoadingAngle = View("Camera_BulletLoadingAngle", new Vector3(swungOut.x, swungOut.y, 6), swungOut);
		gun.Camera_FiringAngle = View("Camera_FiringAngle", new Vector3(0, 0.5f, -6), new Vector3(0, 0.5f, 0));
		gun.GunSmoke = GunSmoke();
		GameAudio();
		gun.UIPrefab = GameplayUI();

		camera.gameObject.AddComponent<CameraAngleController>().duration = 1;
		Barrel(camera);
	}

	// The Colt: the cartridge goes in through the loading gate at the lower right, two chambers
	// (120 degrees) before the firing chamber under BulletDetector.
	static void Colt()
	{
		Camera camera = MainCamera();
		GameObject manager = Obj("GameManager");
		ColtController colt = manager.AddComponent<ColtController>();
		colt.speed = 1;
		colt.friction = 0.5f;
		colt.lerpSpeed = 60;
		colt.CylinderStoppingSpeed = 0.5f;
		// Chamber(-120, 0) puts the gate at about (0.433, -0.25, 0).
		Vector3 gate = Chamber(-120, 0);

		colt.Cylinder = At(Obj("Cylinder"), Vector3.zero);
		colt.Bullet = At(Obj("Bullet"), new Vector3(gate.x, gate.y, 15));
		// The push runs along the gate's line from z 15 to 5.35, then sends UnfreezeControls to
		// the manager. It waits disabled until played.
		TweenPosition push = colt.Bullet.AddComponent<TweenPosition>();
		push.from = new Vector3(gate.x, gate.y, 15);
		push.to = new Vector3(gate.x, gate.y, 5.35f);
		push.eventReceiver = manager;
		push.callWhenFinished = "UnfreezeControls";
		push.enabled = false;
		// The cover sits in front of the gate at z 1.5 and turns by a half-second tween, disabled
		// until played. Its from and to stay zero here.
		colt.ChamberCover = At(Obj("ChamberCover"), new Vector3(gate.x, gate.y, 1.5f));
		TweenRotation cover = colt.ChamberCover.AddComponent<TweenRotation>();
		cover.duration = 0.5f;
		cover.enabled = false;

		// The detector and the chamber limit share depth 2.16, one over the top chamber and one at
		// the gate. The over-chamber spot is at 5.35, where the push ends.
		colt.BulletDetector = At(Obj("BulletDetector"), Chamber(0, 2.16f)).transform;
		colt.BulletInChamberLimit = At(Obj("BulletInChamberLimit"), new Vector3(gate.x, gate.y, 2.16f)).transform;
		colt.BulletOverChamberPosition = At(Obj("BulletOverChamberPosition"), new Vector3(gate.x, gate.y, 5.35f)).transform;
		colt.Camera_StartingAngle = View("Camera_StartingAngle", new Vector3(0, 4, 14), Vector3.zero);
		colt.Camera_BulletWritingAngle = View("Camera_BulletWritingAngle", new Vector3(0, 6, 9), new Vector3(0, 3, 0));
		colt.Camera_DisplayGun = View("Camera_DisplayGun", new Vector3(5, 1, 5), Vector3.zero);
		// The loading view stands 2 to the right of the gate and 8 in front of it, looking at it.
		colt.Camera_BulletLoadingAngle = View("Camera_BulletLoadingAngle", new Vector3(gate.x + 2, gate.y, 8), gate);
		colt.Camera_CylinderSpinAngle = View("Camera_CylinderSpinAngle", new Vector3(0, 0, 6), Vector3.zero);
		colt.Camera_FiringAngle = View("Camera_FiringAngle", new Vector3(0, 0.5f, -6), new Vector3(0, 0.5f, 0));
		colt.GunSmoke = GunSmoke();
		GameAudio();
		colt.UIPrefab = GameplayUI();

		camera.gameObject.AddComponent<ColtCameraController>().duration = 1;
		Barrel(camera);
	}
}
