// Does the engine's part for NebulaSettings: builds the scene's six layers, calls Start, then for
// each input line "method argument" delivers that message, runs one frame (LateUpdate) and prints
// each layer's size/lifetime/speed/emission rate and the camera's x.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

var layers = Enumerable.Range(0, 6).Select(i => new GameObject()).ToArray();
var cam = new NebulaSettings {
	stars1 = layers[0], stars2 = layers[1], stars3 = layers[2],
	nebula1 = layers[3], nebula2 = layers[4], nebula3 = layers[5],
	scaleFactor = 10
};
string[] names = { "stars1", "stars2", "stars3", "nebula1", "nebula2", "nebula3" };

// As the engine does, a message reaches a public or private method, and its error is logged.
void Send(string name, params object[] args) {
	try {
		var method = typeof(NebulaSettings).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if(method == null) {
			Console.Error.WriteLine(name + " has no receiver");
		} else {
			method.Invoke(cam, args);
		}
	} catch(Exception e) {
		Console.Error.WriteLine((e.InnerException ?? e).Message);
	}
}

Send("Start");
string line;
while((line = Console.ReadLine()) != null) {
	var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	if(words.Length > 0) {
		Send(words[0], words.Skip(1).ToArray());
	}
	Send("LateUpdate");
	Console.WriteLine(string.Join(" | ", layers.Select((l, i) => names[i] + " " + string.Join("/", l.particleSystem.startSize, l.particleSystem.startLifetime, l.particleSystem.startSpeed, l.particleSystem.emissionRate))) + " | x " + cam.transform.position.x);
}
