/*
 * Drives the garage scene through Host command scripts, tapping and swiping at screen points, then
 * reads back what the frame drew, the selected car and the ad flags. Each test restarts the game
 * with Host.Start. Later Run calls in a test carry on from the state the earlier ones left, so the
 * order of the scripts matters.
 */
using UnityEngine;
using Xunit;

public class GarageTests {
	[Fact]
	public void SwipesAndArrowsChooseTheCarUpToEitherEnd() {
		Host.Start();
		// The three waits let the scene's first frames run before the swipe. The camera position
		// is matched in Vector3's one-decimal ToString format.
		var shown = Host.Run("wait 3\n" + Host.SwipeLeft + "wait 100\nshow");
		Assert.Equal("Car 1", CarSelection.SelectedCar.name);
		Assert.Contains("camera at (10.0, 5.0, -10.0)", shown);

		// Host.Shown keeps only the last screen, so the arrow checks ignore screens printed before
		// the selection reached the end.
		shown = Host.Shown(Host.Run("down 0 1172 360\nup 0\n" + Host.SwipeLeft + "show"));
		Assert.Equal("Car 2", CarSelection.SelectedCar.name);
		Assert.DoesNotContain("right arrow", shown);

		shown = Host.Shown(Host.Run("down 0 108 360\nup 0\n" + Host.SwipeRight + Host.SwipeRight + "show"));
		Assert.Equal("Car 0", CarSelection.SelectedCar.name);
		Assert.DoesNotContain("left arrow", shown);
	}

	[Fact]
	public void FreeCarPlaysAndLockedCarStaysLockedUnpaid() {
		Host.Start();
		// Play on the second car does not load a race. It starts a purchase that is not paid, so
		// level 0 stays, with the lock drawn.
		var output = Host.Run("wait 3\n" + Host.SwipeLeft + Host.Play + "wait 2\nshow");
		Assert.Contains("Store: the purchase of car_1 was not paid", output);
		Assert.Contains("level 0", output);
		Assert.Contains("texture lock", output);
		Assert.Contains("label \"Unlock for: $1.99\"", output);
		Assert.Contains("button unlock", output);

		// Swiping back to the free car and pressing Play loads level 1, with the player spawned as
		// a clone of that car.
		output = Host.Run(Host.SwipeRight + Host.Play + "wait 2\nshow");
		Assert.Contains("level 1", output);
		Assert.Equal("Car 0(Clone)", Host.Player.name);
	}

	[Fact]
	public void AdsComeOnWithTheInventoryAndShowWhenTheNextLevelLoads() {
		Host.Start();
		var output = Host.Run("wait 3\ndown 0 228 74\nup 0\n" + Host.Play + "wait 1\nshow");
		Assert.True(AdMobAndroid.bannerShown);
		Assert.DoesNotMatch("label \"(True|False)\"", output);
		Assert.Contains("AdMob: interstitial requested", output);
		Assert.Contains("Store: the purchase of remove_ads was not paid", output);
		Assert.Contains("AdMob: interstitial shown", output);

		// Play on the frame the ads come on: no interstitial is ready yet.
		Host.Start();
		output = Host.Run(Host.Play);
		Assert.Contains("AdBuddiz: ad shown", output);
		Assert.DoesNotContain("interstitial shown", output);
	}

	[Fact]
	public void OwnedProductsUnlockTheirCarAndSwitchTheAdsOff() {
		Host.Start("car_1", "remove_ads");
		// The check for "lock" also matches "unlock", so one assertion covers the lock texture,
		// the price label and the unlock button.
		var output = Host.Run("wait 3\n" + Host.SwipeLeft + "show\n" + Host.Play + "wait 1");
		Assert.False(AdMobAndroid.bannerShown);
		Assert.DoesNotContain("lock", output);
		Assert.DoesNotContain("remove ads", output);
		Assert.DoesNotContain("interstitial shown", output);
		Assert.Equal("Car 1(Clone)", Host.Player.name);
	}
}
