// Starts the game at the main menu, then runs the commands typed on standard input, one a line (see README.md).
// Pads connected before the start are given as arguments: "pads N", "moga connect".
using System;
using UnityEngine;

foreach (string device in args) Host.Device(device.Split(' '));
Host host = new Host();
host.Frame();
string line = "";
do
{
	string said = host.Run(line);
	if (said != "") Console.WriteLine(said);
} while (!host.quit && (line = Console.ReadLine()) != null);
PlayerPrefs.Save();
