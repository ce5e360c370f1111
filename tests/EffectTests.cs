/*
 * Checks one game component at a time: camera following and swipe turning, dragging the player,
 * chest aiming, the crosshair, flame and rocket damage, timed effects, path movement, sounds, the
 * frame-rate label and remote firing. Each test builds its objects with the Scenes helpers on an
 * engine that GameTest has just reset. It then advances that engine with Frames or with
 * EngineHost.Run on the virtual clock. Timed behaviour is mostly read just before and just after
 * the expected moment, so a change in a delay or a speed fails one of the two bounds.
 */
using System.Reflection;
using MLSpace;
using UnityEngine;
using Xunit;
using static Scenes;

public class EffectTests : GameTest
{
	/// <summary>
	/// Returns a tagged object with a box, Stats and a TPCharacter whose isEnemy flag is set,
	/// placed at the given point, so damage tests can read its health.
	/// </summary>
	static GameObject Body(string tag, bool enemy, Vector3 at)
	{
		GameObject go = Box(Obj(tag, null, tag));
		go.transform.position = at;
		go.AddComponent<Stats>();
		go.AddComponent<TPCharacter>().isEnemy = enemy;
		return go;
	}

	/// <summary>
	/// Position and delta are both (x, y), so a Moved touch at x=660 also reports a 660-pixel
	/// delta; one frame then runs so the components read it.
	/// </summary>
	static void Drag(TouchPhase phase, float x, float y = 0)
	{
		EngineHost.SetTouches(new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(x, y) });
		Frames();
	}

	[Fact]
	public void CameraFollowsTargetAndBlendsToFiringDistance()
	{
		SmoothFollow2 cam = Make<SmoothFollow2>("Camera");
		cam.target = Obj("Target").transform;
		cam.target.position = new Vector3(5, 0, 0);
		cam.fireDistance = 4;
		Frames();
		// With the target at x=5, one frame is enough to put the camera 10 behind it on z.
		Assert.Equal(new Vector3(5, 0, -10), cam.transform.position);
		cam.toFiringFn(true);
		EngineHost.Run(0.75f);
		// At 0.75 s the blend is expected to be partway: the distance lies between the starting 10
		// and fireDistance 4.
		Assert.InRange(cam.distance, 6.8f, 7.2f);
		cam.toFiringFn(false);
		// Calling toFiringFn(false) mid-blend does not send the distance back; a second later it
		// is expected to have reached 4, with the camera 4 behind the target.
		EngineHost.Run(1f);
		Assert.Equal(4f, cam.distance);
		Assert.Equal(new Vector3(5, 0, -4), cam.transform.position);
	}

	[Fact]
	public void HorizontalDragPastFifteenPercentTurnsCamera()
	{
		CameraSwipeControl swipe = Make<CameraSwipeControl>("Swipe");
		swipe.smoothFollow = Make<SmoothFollow2>("Camera");
		Drag(TouchPhase.Began, 500);
		// Moves of 160 and 170 pixels from the start at x=500 lie on either side of 15% of the
		// stub's 1080-pixel height, which is 162. Only the 170-pixel move is expected to turn the
		// camera, and the vertical move at x=500 turns it not at all.
		Drag(TouchPhase.Moved, 660);
		Drag(TouchPhase.Moved, 500, 900);
		Assert.Equal(0f, swipe.smoothFollow.RotationY);
		Drag(TouchPhase.Moved, 670);
		Assert.Equal(0.05f, swipe.smoothFollow.RotationY, 3);
		Drag(TouchPhase.Moved, 300);
		Drag(TouchPhase.Moved, 300);
		// Two moves to x=300, 200 pixels left of the start, are expected to leave RotationY at
		// -0.05, the same size as the right turn.
		Assert.Equal(-0.05f, swipe.smoothFollow.RotationY, 3);
	}

	[Fact]
	public void DragRotatesHeldPlayerAndMarksTutorialSwipe()
	{
		GameObject player = Obj("Player", null, "Player");
		TouchController touch = Make<TouchController>("Touch");
		touch.playerFollowScript = Make<SmoothFollow2>("Camera");
		PreferenceManager.setIsPlayerSwipe();
		GameConstants.movementTutorial = 1;
		EngineHost.Run(3.1f);
		Drag(TouchPhase.Moved, 30, -5);
		// The same drag does nothing before PlayerTouchStart; isSwipe is only expected to be set
		// after it.
		Assert.False(GameConstants.isSwipe);
		touch.PlayerTouchStart();
		Drag(TouchPhase.Moved, 30, -5);
		Assert.True(GameConstants.isSwipe);
		// A drag of (30, -5) is expected to turn the player about 6 degrees of yaw and to set the
		// camera's RotationX to 10.
		Assert.InRange(player.transform.eulerAngles.y, 5f, 7f);
		Assert.Equal(10f, touch.playerFollowScript.RotationX);
	}

	[Fact]
	public void ChestBonePointsAtTarget()
	{
		PlayerIKRotate ik = Make<PlayerIKRotate>("Player");
		ik.target.transform.position = new Vector3(10, 0, 0);
		Frames();
		Vector3 aim = ik.playerAnimator.GetBoneTransform(HumanBodyBones.Chest).forward;
		// With the target 10 along x from the origin, the chest bone's forward is expected to
		// point straight along x.
		Assert.Equal(1f, aim.x, 3);
	}

	[Fact]
	public void CrosshairTurnsRedOnNpcAheadAndWhiteOtherwise()
	{
		RaycasrController ray = Make<RaycasrController>("Gun");
		ray.defaultPos.transform.position = new Vector3(0, 2, 1);
		GameObject npc = Box(Obj("NPC", null, "NPC"));
		npc.transform.position = new Vector3(0, 0, 10);
		Frames(2);
		Assert.True(ray.crossHair.activeSelf);
		// Over the NPC 10 ahead, the crosshair is expected at the hit point, 1.5 above the NPC's
		// base, and red; with the NPC moved 5 aside, it goes back to defaultPos and turns white.
		Assert.Equal(new Vector3(0, 1.5f, 10), ray.crossHair.transform.position);
		Assert.Equal(Color.red, ray.crosshair.color);
		npc.transform.position = new Vector3(5, 0, 10);
		Frames();
		Assert.Equal(new Vector3(0, 2, 1), ray.crossHair.transform.position);
		Assert.Equal(Color.white, ray.crosshair.color);
	}

	[Fact]
	public void FlameBurnsPlayerUntilExitAndHitsEnemyNpc()
	{
		FlameEffect flame = Make<FlameEffect>("Flame");
		Box(flame.gameObject, true);
		flame.attackerObj.AddComponent<Stats>().damage = 30;
		GameObject player = Body("Player", false, Vector3.zero);
		player.AddComponent<PlayerControl>();
		GameObject npc = Body("NPC", true, Vector3.zero);
		npc.AddComponent<NPCScript>();
		EngineHost.Run(2.1f);
		// Both bodies take hits from the same attacker with damage 30, yet they are expected to
		// end at 90 and 70, so the player and the NPC take different amounts.
		Assert.Equal(90, player.GetComponent<Stats>().health);
		Assert.Equal(70, npc.GetComponent<Stats>().health);
		player.transform.position = new Vector3(5, 0, 0);
		EngineHost.Run(2f);
		// Once the player is 5 away, two more seconds are expected to leave its health unchanged.
		Assert.Equal(90, player.GetComponent<Stats>().health);
	}

	[Fact]
	public void RpgExplodesAfterDelayHitsNpcInBlastAndDestroysItself()
	{
		RpgController rpg = Make<RpgController>("Rpg");
		rpg.body.SetActive(true);
		rpg.collider = Box(rpg.gameObject, true).GetComponent<BoxCollider>();
		GameObject npc = Body("NPC", true, new Vector3(0, 0, 4));
		npc.AddComponent<NPCScript>();
		EngineHost.Run(2.75f);
		// Read at 2.75 s and at 3.05 s, these bound the explosion between them. After it, the
		// collider is expected to have grown to 11 on each side and the NPC 4 away to be dead.
		Assert.True(rpg.body.activeSelf);
		Assert.Empty(rpg.explosionSound.played);
		EngineHost.Run(0.3f);
		Assert.False(rpg.body.activeSelf);
		Assert.Single(rpg.explosionSound.played);
		Assert.True(rpg.explosionParticle.activeSelf);
		Assert.Equal(new Vector3(11, 11, 11), rpg.collider.size);
		Assert.Equal(0, npc.GetComponent<Stats>().health);
		EngineHost.Run(1.2f);
		// Assert.True(rpg) goes through Object's bool conversion. That conversion turns false once
		// the object is destroyed, which must happen between 4.25 s and 4.35 s.
		Assert.True(rpg);
		EngineHost.Run(0.1f);
		Assert.False(rpg);
	}

	[Fact]
	public void HealParticleDeactivatesAfterThreeSeconds()
	{
		GameObject heal = Obj("Heal");
		heal.AddComponent<DisableHealParticle>();
		EngineHost.Run(2.9f);
		Assert.True(heal.activeSelf);
		// Readings at 2.9 s and 3.1 s bound the three-second deactivation.
		EngineHost.Run(0.2f);
		Assert.False(heal.activeSelf);
	}

	[Fact]
	public void RotateSpinsEachFixedStepAndFirstAidBagPulses()
	{
		Rotate bag = Obj("Bag").AddComponent<Rotate>();
		bag.isFirstAidBag = true;
		EngineHost.Run(0.5f);
		// Yaw near 50 at 0.5 s and near 100 at 1 s means about 100 degrees a second. The bag's x
		// scale swells to about 1.29 and is back near 1 one second in.
		Assert.InRange(bag.transform.eulerAngles.y, 48f, 52f);
		Assert.InRange(bag.transform.localScale.x, 1.28f, 1.3f);
		EngineHost.Run(0.5f);
		Assert.InRange(bag.transform.eulerAngles.y, 98f, 102f);
		Assert.InRange(bag.transform.localScale.x, 1f, 1.02f);
	}

	[Fact]
	public void MoveOnPathMovesAlongItsPath()
	{
		MoveOnPath mover = Make<MoveOnPath>("Mover");
		mover.path = new[] { new Vector3(0, 0, 10) };
		EngineHost.Run(0.5f);
		// The one-point path runs from the origin to z=10. The mover is halfway at 0.5 s and
		// exactly at the end by 1.1 s, which fits a one-second move.
		Assert.InRange(mover.transform.position.z, 4.5f, 5.5f);
		EngineHost.Run(0.6f);
		Assert.Equal(10f, mover.transform.position.z);
	}

	[Fact]
	public void FootStepsPlayLeftAndRightClips()
	{
		FootStepSound steps = Make<FootStepSound>("Feet");
		steps.LeftFootDownEvent();
		steps.RightFootDownEvent();
		// The left event must play clip 0 and the right event clip 1, in that order.
		Assert.Equal(new[] { steps.FootstepSound[0], steps.FootstepSound[1] }, steps.Footstep.played);
	}

	[Fact]
	public void BotVocalPlaysAfterRandomDelayThenAfterClipLengthAndPause()
	{
		BotSFX bot = Make<BotSFX>("Bot");
		bot.vocal.clip = new AudioClip { length = 5 };
		EngineHost.Run(0.19f);
		// The random first delay must fall between 0.19 s and 1.54 s. The second play comes after
		// the 5 s clip and a pause, between 6.24 s and 8.64 s on the clock.
		Assert.Empty(bot.vocal.played);
		EngineHost.Run(1.35f);
		Assert.Single(bot.vocal.played);
		EngineHost.Run(4.7f);
		Assert.Single(bot.vocal.played);
		EngineHost.Run(2.4f);
		Assert.Equal(2, bot.vocal.played.Count);
	}

	[Fact]
	public void FpsShowsRateAfterHalfASecond()
	{
		FPS fps = Make<FPS>("Fps");
		EngineHost.Run(0.45f);
		Assert.Empty(fps.print.text ?? "");
		EngineHost.Run(0.1f);
		// The label is expected to stay empty until half a second has passed, then read 60 frames
		// a second from the host's frames.
		Assert.Equal("FPS = 60.00", fps.print.text);
	}

	[Fact]
	public void RemoteFiringDisablesOnLocalViewAndFiresOnRemote()
	{
		RemoteFiringController local = Obj("Local").AddComponent<RemoteFiringController>();
		local.p_view = local.gameObject.AddComponent<PhotonView>();
		PlayerController player = Player();
		RemoteFiringController remote = player.gameObject.AddComponent<RemoteFiringController>();
		remote.gunController = player.GetComponent<InventoryGunController>();
		remote.p_view = player.p_view;
		PhotonNetwork.ConnectUsingSettings("");
		PhotonNetwork.CreateRoom("", null, null);
		// The player's view is handed to a newly added player. After 2.1 s the controller on that
		// view is expected to stay enabled, while the one on the Local object's view turns itself
		// off.
		PhotonHost.SetOwner(player.p_view, PhotonHost.AddPlayer());
		EngineHost.Run(2.1f);
		Assert.False(local.enabled);
		Assert.True(remote.enabled);
		// startFiring and stopFiring are not public, so they are reached through reflection;
		// renaming either one breaks this test at run time, not at compile time.
		MethodInfo start = typeof(RemoteFiringController).GetMethod("startFiring", BindingFlags.NonPublic | BindingFlags.Instance);
		start.Invoke(remote, null);
		Assert.True(remote.gunController.gun.activeSelf);
		Assert.Single(remote.gunController.fireController.firingSound.played);
		// gunTaken is set first so that the final assertion shows stopFiring clears it.
		player.GetComponent<PlayerControl>().gunTaken = true;
		typeof(RemoteFiringController).GetMethod("stopFiring", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(remote, null);
		Assert.False(remote.gunController.gun.activeSelf);
		Assert.False(player.GetComponent<PlayerControl>().gunTaken);
	}
}
