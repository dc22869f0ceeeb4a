// Stand-in for the Admob ad plug-in: no ad service; the banner prints one line. Scripts reach it by
// SendMessage on the object named "Admob".
using System;
using UnityEngine;

public class Admob : MonoBehaviour
{
	void ShowBanner() { Console.WriteLine("banner shown"); }

	void HideBanner() { Console.WriteLine("banner hidden"); }
}
