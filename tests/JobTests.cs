/*
 * Each test builds a Host, which clears the static world and loads mainMenu, and the constructor's
 * "aButton" line takes it to level1 and picks out the light and dark characters by charMode. Tests
 * then feed lines as the console would, place objects directly, and check fields of the scripts
 * and of the stub's bodies, animations and materials. xUnit makes a new instance per test, so each
 * starts from a fresh level. Parallel runs are turned off because that world lives in static
 * fields.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps the live objects and the input in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	Host host = new Host();
	movementScript light, dark;

	public JobTests() {
		host.Run("aButton");
		light = Array.Find(Object.FindObjectsOfType<movementScript>(), m => m.charMode == "light");
		dark = Array.Find(Object.FindObjectsOfType<movementScript>(), m => m.charMode == "dark");
	}

	static void Put(Component c, float x) { c.transform.position = new Vector3(x, 0, 0); }

	[Fact]
	public void ControlsMoveTurnAnimateAndJumpEachCharacter() {
		host.Run("");
		Assert.Equal("idle", light.charMesh.animation.clip);
		host.Run("10 HorizontalChar1=1 HorizontalChar2=-1");
		Assert.Equal(5, light.rigidbody2D.velocity.x);
		Assert.Equal(-5, dark.rigidbody2D.velocity.x);
		Assert.Equal("walk", dark.charMesh.animation.clip);
		Assert.True(light.characterObj.transform.rotation.q.Y < 0 && dark.characterObj.transform.rotation.q.Y > 0);
		host.Run("JumpChar1 JumpChar2");
		// 8 is jumpPower 400 over mass 1 times 0.02, the velocity the stub's AddForce gives for
		// that force.
		Assert.Equal(8, dark.rigidbody2D.velocity.y, 3);
		Assert.Equal("jump", light.charMesh.animation.clip);
		Assert.Equal("jumpLoop", light.charMesh.animation.queued);
	}

	[Fact]
	public void SpeedRulesDecelerationRunningAndJumpOnlyWhileJumpable() {
		light.rigidbody2D.velocity = new Vector2(0.3f, 0);
		dark.rigidbody2D.velocity = new Vector2(-0.3f, 0);
		host.Run("");
		Assert.Equal(0, light.rigidbody2D.velocity.x);
		Assert.Equal(0, dark.rigidbody2D.velocity.x);
		host.Run("40 HorizontalChar1=1 HorizontalChar2=1 RunChar2=1");
		Assert.True(light.rigidbody2D.velocity.x <= 10 && dark.rigidbody2D.velocity.x > 14);
		host.Run("JumpChar1");
		host.Run("");
		// The empty line before releases JumpChar1, so this counts as a fresh press; the test
		// expects it to give less than 8 while the character is still in the air.
		host.Run("JumpChar1");
		Assert.True(light.rigidbody2D.velocity.y < 8);
	}

	[Fact]
	public void GroundSensingLetsALandedCharacterJumpAgain() {
		host.Run("JumpChar1");
		Assert.False(light.jumpable);
		// 100 frames are 2 seconds of fall at 0.02 each, which the test expects to bring the
		// character back to the y 0 floor.
		host.Run("100");
		Assert.True(light.jumpable);
		light.rigidbody2D.velocity = new Vector2(0, 5);
		light.checkGround();
		Assert.False(light.jumpable);
		light.rigidbody2D.velocity = new Vector2(0, 0.5f);
		light.checkGround();
		Assert.True(light.jumpable);
	}

	[Fact]
	public void HazardRespawnsBouncerPushesAndTriggersCostHealthAfterTheTimer() {
		// Light at 7.5 overlaps the hazard at 8 (0.5 * 2 < 2) and is expected at the nearer
		// respawn at 4; dark at -4.5 overlaps the bouncer at -5.
		Put(light, 7.5f);
		Put(dark, -4.5f);
		host.Run("");
		Assert.Equal(4, light.transform.position.x);
		Assert.Equal(7.5f, GameObject.Find("deathParticle(Clone)").transform.position.x);
		Assert.True(dark.rigidbody2D.velocity.x > 30);
		Assert.Equal(3, light.health);
		host.Run("");
		light.healthTimer = 0;
		Put(light, 7.5f);
		host.Run("");
		Assert.Equal(2, light.health);
		Assert.True(light.healthTimer > 2.9f);
	}

	[Fact]
	public void DamageDarkSparesTheLightAndTheNearestRespawnIsChosen() {
		// Only dark is expected to move, from 13.5 to the respawn at 14, which is nearer than the
		// one at 4.
		var hazard = GameObject.Find("hazard");
		hazard.tag = "DamageDark";
		Put(hazard.transform, 13);
		Put(light, 12.5f);
		Put(dark, 13.5f);
		host.Run("");
		Assert.Equal(12.5f, light.transform.position.x);
		Assert.Equal(14, dark.transform.position.x);
	}

	[Fact]
	public void CameraStandsAtTheMidpointAndZoomsOut() {
		host.Run("20 HorizontalChar1=1");
		Vector3 l = light.transform.position, d = dark.transform.position, camera = Object.FindObjectsOfType<cameraFollow>()[0].transform.position;
		Assert.Equal((l.x + d.x) / 2, camera.x, 3);
		Assert.Equal(2, camera.y, 3);
		Assert.Equal(-10 - Vector3.Distance(l, d), camera.z, 3);
	}

	[Fact]
	public void LevelEndWaitsForBothCharacters() {
		// levelEnd is at 26; with only one character there the level stays loaded after 60 frames.
		Put(light, 26);
		host.Run("60");
		Assert.Equal("level1", Application.loadedLevelName);
		Put(dark, 26);
		host.Run("");
		Assert.Equal(-100, GameObject.Find("cameraTarget").transform.position.z);
		host.Run("50");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyPatrolsHopsAndTurnsAtAWaypoint() {
		// The enemy starts at 35, between waypoints at 32 and 38.
		var enemy = Object.FindObjectsOfType<enemyWaypointSystem>()[0];
		host.Run("30");
		Assert.True(enemy.transform.position.x < 35 && enemy.transform.position.y > 0);
		Assert.True(enemy.transform.rotation.q.Y < 0);
		host.Run("150");
		Assert.Same(enemy.wp2, enemy.currTarget);
		Assert.True(enemy.transform.rotation.q.Y > 0);
	}

	[Fact]
	public void MovieScreenPlaysAndAButtonLoadsLevel1() {
		// A second Host discards the constructor's level1 and starts again from mainMenu.
		host = new Host();
		host.Run("");
		Assert.True(Object.FindObjectsOfType<movieScreen>()[0].mov.isPlaying);
		host.Run("aButton");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void MusicSurvivesTheLevelLoad() {
		host = new Host();
		var music = Object.FindObjectsOfType<musicController>()[0].gameObject;
		host.Run("aButton");
		Assert.Contains(music, Object.live);
		Assert.Empty(Object.FindObjectsOfType<movieScreen>());
	}

	[Fact]
	public void RevealFollowsThePlayer() {
		host.Run("5 HorizontalChar1=1");
		var reveal = Object.FindObjectsOfType<revealDoer>()[0].renderer.sharedMaterial;
		Assert.Equal(light.transform.position, reveal.vectors["_PlayerPosition"]);
	}
}
