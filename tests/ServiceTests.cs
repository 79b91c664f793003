/*
 * Checks interstitials, purchases, the lite and full versions, the menu banner, the cross-promo
 * panel, notifications, tracking and ads. It reads the Game host's printed log and drawn screen.
 * Prefs folders are shared across Fresh.Run calls or written beforehand to simulate a later start,
 * and are deleted afterwards. BannerServer has to be up for a banner to appear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	// Leaves the match at once: pause, then EXIT, which goes through the interstitial too.
	static void LeaveMatch(Game game) { game.Run("wait 40", "click boto_pause", "wait 40", "click boto_exit", "wait 20"); }

	[Fact]
	public void EveryThirdInterstitialFromTheSecondOffersToRemoveAds()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			// Starting the first friendly already counts one interstitial.
			Assert.Equal(1, Interstitial.show_counter);
			game.Run("swipe 800 200 800 200 20", "wait 130", "tap 800 200");
			game.Until(() => game.Scene == "interstitial", 8000);
			game.Run("wait 20");
			Assert.Equal("interstitial", game.Scene);
			Assert.Contains("'REMOVE ADS'", game.Screen());
			// A SKIP straight away is ignored; only after 120 more frames does SKIP lead back to
			// main_menu.
			game.Run("click SKIP", "wait 20");
			Assert.Equal("interstitial", game.Scene);
			game.Run("wait 120", "click SKIP", "wait 20");
			Assert.Equal("main_menu", game.Scene);
			Menus.Friendly(game);
			LeaveMatch(game);
			Assert.Equal("main_menu", game.Scene);
			// After the second match the counter is 4, and starting a third friendly goes to an
			// interstitial first.
			Assert.Equal(4, Interstitial.show_counter);
			Menus.Friendly(game);
			Assert.Equal("interstitial", game.Scene);
		});
	}

	[Fact]
	public void RemoveAdsIsCancelledByTheStoreAndTheGameStaysLite()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Menus.Friendly(game);
			LeaveMatch(game);
			game.Run("click REMOVE ADS", "wait 60");
			Assert.Contains("[android] purchaseIAB " + GlobalPayments.remove_ads, game.printed.ToString());
			// The store leaves the purchase pending, so the game stays lite, stores no chain, and
			// the next friendly is an ordinary stadium match.
			Assert.Equal(InAppPayments.STATE_PENDING, InAppPayments.responseCode);
			Assert.True(GlobalData.isLite);
			Assert.Equal("", PlayerPrefs.GetString("VersionComplete"));
			game.Run("wait 120", "click SKIP", "wait 20");
			Menus.Friendly(game);
			Assert.EndsWith("StadiumLevel", game.Scene);
		});
	}

	[Fact]
	public void APaidPurchaseMakesTheNextStartFull()
	{
		string folder = Game.NewFolder();
		Fresh.Run(folder, f =>
		{
			using Game game = new Game(f);
			// Set before the purchase so the store call comes back paid.
			com.unity3d.player.GameActivity.paid = true;
			Menus.Friendly(game);
			LeaveMatch(game);
			game.Run("click REMOVE ADS", "wait 60");
			Assert.False(GlobalData.isLite);
			// The stored chain must check out against this device's identifier; the second start
			// reads it to stay full.
			Assert.True(EncDec.isChainCorrect(PlayerPrefs.GetString("VersionComplete"), "completeVersion", "SECRET_SALT", SystemInfo.deviceUniqueIdentifier));
		});
		Fresh.Run(folder, f =>
		{
			using Game game = new Game(f);
			Assert.False(GlobalData.isLite);
			game.Run("wait 40", "click FRIENDLY", "wait 40");
			// None of the fifteen steps right through the teams shows "not allowed" in the full
			// version.
			Assert.DoesNotContain("not allowed", string.Join("", Enumerable.Range(0, 15).Select(i => game.Run("key RightArrow", "wait 6", "screen"))));
			game.Run("click nextbutton", "wait 20");
			game.Run(Menus.Pick(0));
			game.Run("click nextbutton", "wait 20", "click nextbutton", "wait 20", "click nextbutton", "wait 5");
			Assert.Equal("tutorial", game.Scene);
		});
		Directory.Delete(folder, true);
	}

	[Fact]
	public void AChainNotWrittenByThePurchaseKeepsTheLiteVersion()
	{
		// Both an empty chain and one made for another device identifier fail the check, so the
		// start stays lite.
		foreach (string chain in new[] { "", EncDec.getChain("completeVersion", "SECRET_SALT", "another-device") })
		{
			string folder = Game.NewFolder();
			Directory.CreateDirectory(folder);
			// prefs.txt holds one key and value per line, separated by a tab.
			File.WriteAllText(Path.Combine(folder, "prefs.txt"), "VersionComplete\t" + chain + "\n");
			Fresh.Run(folder, f =>
			{
				using Game game = new Game(f);
				Assert.True(GlobalData.isLite);
				Assert.True(mobileIntegration.isLite);
			});
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void TheMenuOffersTheServersBannerOnce()
	{
		string folder = Game.NewFolder();
		using (new BannerServer())
		{
			Fresh.Run(folder, f =>
			{
				using Game game = new Game(f);
				string screen = game.Screen();
				Assert.Contains("'Tennis Tour\\n\\nServe and volley on every surface of the world.' style=upperleftlabelblack", screen);
				// While the banner is up, FRIENDLY is drawn disabled and a boton_borrar texture is
				// drawn too.
				Assert.Contains("button 'FRIENDLY' style=homeminibutton texture=skin_homemini (260,460 180x56) disabled", screen);
				Assert.Contains("texture=boton_borrar", screen);
				game.Run("click boton_cargar");
				Assert.Contains("[open url] http://www.gamestudio.example/banner_server.php?id_producto=21&accion=click&id_banner=1", game.printed.ToString());
				Assert.DoesNotContain("Tennis Tour", game.Screen());
			});
			Fresh.Run(folder, f =>
			{
				using Game game = new Game(f);
				// On the next start the same folder gives no banner id and a live menu, so the
				// banner is offered once per prefs folder.
				Assert.Equal("", mobileIntegration.id_banner);
				Assert.DoesNotContain("disabled", game.Screen());
			});
			// A pad leaves the menu with the banner up; back on the menu, the banner is offered again.
			Fresh.Run(() =>
			{
				Host.Device(new[] { "pads", "1" });
				using Game game = new Game();
				game.Run("wait 40", "button Joy0O 1", "button Joy0O 0", "wait 30", "button Joy0A 1", "button Joy0A 0", "wait 30");
				Assert.Equal("main_menu", game.Scene);
				// Leaving the menu with pad O and coming back with A shows the banner again at x
				// 480, y 210.
				Assert.Contains("'Tennis Tour\\n\\nServe and volley on every surface of the world.' style=upperleftlabelblack (480,210", game.Screen());
			});
		}
		Directory.Delete(folder, true);
	}

	// PlayerPrefs as RenmeTraCrosspromo would have left them: installed and last shown that many hours ago.
	static string Prefs(double installed, double lastShown, string clicked)
	{
		string folder = Game.NewFolder();
		Directory.CreateDirectory(folder);
		string text = "first_install_time\t" + DateTime.Now.AddHours(-installed).ToString("yyyy/MM/dd HH:mm:ss") + "\n";
		if (lastShown > 0) text += "CrossPromoShown-lasttime\t" + DateTime.Now.AddHours(-lastShown) + "\n";
		// clicked is a comma list of banner ids, and each id also gets its own flag, e.g. "1,2"
		// writes CrossPromoShown1 and CrossPromoShown2.
		if (clicked != "") text += "CrossPromoBannersSeen\t" + clicked + "\n" + string.Concat(clicked.Split(',').Select(id => "CrossPromoShown" + id + "\t1\n"));
		File.WriteAllText(Path.Combine(folder, "prefs.txt"), text);
		return folder;
	}

	[Fact]
	public void ThePromoPanelShowsItsImageUnlessItsCapsHoldItBack()
	{
		using (new BannerServer())
		{
			string folder = Prefs(3, 0, "");
			Fresh.Run(folder, f =>
			{
				using Game game = new Game(f);
				// Installed three hours ago and never shown, the panel opens and hides the
				// FRIENDLY button until it is dismissed.
				Assert.True(RenmeTraCrosspromo.Instance.promoPanel.activeSelf);
				Assert.Equal("www", RenmeTraCrosspromo.Instance.promoImage.sprite.texture.name);
				string screen = game.Screen();
				Assert.Contains("panel button 'OK'", screen);
				Assert.DoesNotContain("FRIENDLY", screen);
				game.Run("click OK");
				Assert.False(RenmeTraCrosspromo.Instance.promoPanel.activeSelf);
				// OK records banner 1 as seen and opens its click address; the next start with
				// these prefs shows no panel.
				Assert.Equal("1", PlayerPrefs.GetString("CrossPromoBannersSeen"));
				Assert.Contains("[open url] http://www.crosspromo.example/banner_server.php?id_producto=21&accion=click&id_banner=1", game.printed.ToString());
			});
			Fresh.Run(folder, f => { using (new Game(f)) Assert.False(RenmeTraCrosspromo.Instance.promoPanel.activeSelf); });
			Directory.Delete(folder, true);

			// The panel is held back when installed only an hour ago, last shown half an hour ago,
			// or with banners 1 and 2 both seen.
			foreach (string held in new[] { Prefs(1, 0, ""), Prefs(3, 0.5, ""), Prefs(3, 2, "1,2") })
			{
				Fresh.Run(held, f => { using (new Game(f)) Assert.False(RenmeTraCrosspromo.Instance.promoPanel.activeSelf); });
				Directory.Delete(held, true);
			}
			// Three hours installed, shown two hours ago and only banner 1 seen, the panel opens
			// again. Cancel then closes it without adding to the seen list.
			string next = Prefs(3, 2, "1");
			Fresh.Run(next, f =>
			{
				using Game game = new Game(f);
				Assert.True(RenmeTraCrosspromo.Instance.promoPanel.activeSelf);
				game.Run("click Cancel");
				Assert.False(RenmeTraCrosspromo.Instance.promoPanel.activeSelf);
				Assert.Equal("1", PlayerPrefs.GetString("CrossPromoBannersSeen"));
			});
			Directory.Delete(next, true);
		}
	}

	[Fact]
	public void WithoutTheServerTheMenuStartsWithNoBanner()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			Assert.Equal("", mobileIntegration.id_banner);
			Assert.False(RenmeTraCrosspromo.Instance.promoPanel.activeSelf);
			Assert.Contains("button 'FRIENDLY' style=homeminibutton texture=skin_homemini (260,460 180x56)\n", game.Screen());
		});
	}

	[Fact]
	public void AdsTrackingAndNotificationsReachTheDevice()
	{
		Fresh.Run(() =>
		{
			using Game game = new Game();
			string first = game.printed.ToString();
			// 604800000 ms is seven days, and 1209600000 ms is fourteen.
			Assert.Contains("[android] createNotification weekly_london in 604800000 ms", first);
			Assert.Contains("[android] createNotification 2weekly_london in 1209600000 ms", first);
			game.Run("wait 1200");
			Menus.Friendly(game);
			string log = game.printed.ToString();
			Assert.Contains("[tracker] page select_team", log);
			Assert.Contains("[tracker] page " + game.Scene, log);
			int shown = log.LastIndexOf("[android] showAd");
			// The banner ad is shown after the tutorial page is tracked, stays up through the next
			// 360 frames, and is hidden within 60 more.
			Assert.True(shown > log.LastIndexOf("[tracker] page tutorial"));
			game.Run("wait 360");
			Assert.True(game.printed.ToString().LastIndexOf("[android] hideAd") < shown);
			game.Run("wait 60");
			Assert.True(game.printed.ToString().LastIndexOf("[android] hideAd") > shown);
			Assert.DoesNotContain("AdColony.ShowVideoAd", game.printed.ToString());
			// The video ad is only asked for once a "45" label is drawn near x 398, which Until
			// waits up to 5000 frames for.
			game.Until(() => GUI.draws.Any(d => d.text == "45" && Mathf.Abs(d.rect.x - 398) < 1), 5000);
			Assert.Contains("[ads] AdColony.ShowVideoAd", game.printed.ToString());
		});
	}
}
