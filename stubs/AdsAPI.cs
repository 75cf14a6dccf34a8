// Stand-in for the ad service (not an ad SDK): it shows no ad and prints which one would show.
using System;

public class AdsAPI
{
	public static readonly AdsAPI Instance = new AdsAPI();

	public void GameOverAD () { Console.WriteLine("ad: GameOverAD"); }
	public void PauseMenuAD () { Console.WriteLine("ad: PauseMenuAD"); }
	public void MainMenuAD () { Console.WriteLine("ad: MainMenuAD"); }
}
