/*
 * Boots the game from saved PlayerPrefs and the remote variables, once with the variables file
 * readable and once with its path pointing at no file. Each run checks the menu scene, the prefs
 * boot writes, the sound settings and the boot interstitial.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootAppliesRemoteValuesAndSavedSettingsThenOpensTheMainMenu()
	{
		// A saved musicoff of 1 must come through as muted music, and playedtimes 2 must rise to
		// 3, since boot counts each launch.
		PlayerPrefs.SetInt("musicoff", 1);
		PlayerPrefs.SetInt("playedtimes", 2);
		Host.Start();

		Assert.Equal("Menu", Engine.loadedLevelName);
		Assert.Equal("buttons: btnPlay btnSettings btnFacebook btnTwitter btnMoreGames btnEveryplay btnLeaderboards", Host.Show()[1]);
		Assert.Equal(3, PlayerPrefs.GetInt("playedtimes"));
		Assert.Equal(2, PlayerPrefs.GetInt("timestoshowgoads"));
		Assert.Equal(1, PlayerPrefs.GetInt("mainads"));
		Assert.Equal(0, PlayerPrefs.GetInt("bannerads"));
		Assert.Contains("[analytics] session started", Output);
		Assert.Equal(0.35f, SoundManager.musicVolume);
		Assert.True(SoundManager.musicMuted);
		Assert.False(SoundManager.sfxMuted);
		// Boot saves a push token under pt and gives the same string to VPrizes.
		Assert.NotEmpty(PlayerPrefs.GetString("pt"));
		Assert.Equal(PlayerPrefs.GetString("pt"), VPrizes.VPrizes.pushNotificationId);
		Host.Wait(3);
		Assert.Equal(1, Count("[ad] Chartboost interstitial shown"));
	}

	[Fact]
	public void BootWithoutRemoteValuesUsesTheDefaultsAndStillOpensTheMenu()
	{
		// File.ReadAllLines throws on the missing file, so the VPrizes stub raises initFailedEvent
		// and boot uses its defaults: maxvideosperday 5, timestoshowgoads 1 and no Everyplay
		// button.
		Environment.SetEnvironmentVariable("VPRIZES_VARS", Path.Combine(Path.GetTempPath(), "no-such-vars.txt"));
		Host.Start();

		Assert.Equal("Menu", Engine.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("maxvideosperday"));
		Assert.Equal(1, PlayerPrefs.GetInt("timestoshowgoads"));
		Assert.Equal(1, PlayerPrefs.GetInt("playedtimes"));
		Assert.False(Shown("btnEveryplay"));
		Assert.Equal(1, Count("[ad] Chartboost interstitial shown"));
	}
}
