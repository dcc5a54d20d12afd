// A stand-in for the ad SDK: it shows no ad and opens no store; a call prints a line.
using System;

public enum AD_MODE { interestial }
public enum AD_POS { gameend, gamepause }

public class TaltetixFacade {
	public static TaltetixFacade Instance = new TaltetixFacade();
	public void CloseBanner() { Console.WriteLine("ad: CloseBanner"); }
	public void ShowAd(AD_MODE mode, AD_POS pos) { Console.WriteLine("ad: " + mode + " " + pos); }
	public void GotoGooglePlay() { Console.WriteLine("ad: GotoGooglePlay"); }
}
