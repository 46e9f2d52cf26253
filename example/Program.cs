// The game's start: loads Home, then plays the commands typed on standard input, one a line
// (see GameHost). Options: --touch (touch input, as on Android), --screen WxH (window size).
using System;
using UnityEngine;

int width = 1280, height = 720;
int screen = Array.IndexOf(args, "--screen");
if (screen >= 0)
{
    string[] size = args[screen + 1].Split('x');
    width = int.Parse(size[0]);
    height = int.Parse(size[1]);
}
GameHost host = new GameHost(Array.IndexOf(args, "--touch") >= 0, width, height, Console.Out);
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    host.Run(line);
}
