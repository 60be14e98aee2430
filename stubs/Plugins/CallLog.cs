// For the plug-in stand-ins: the list of what the game asked of a plug-in, each request also printed to the game's log.
using System.Collections.Generic;
using UnityEngine;

public class CallLog : List<string>
{
	readonly string plugin;

	public CallLog(string plugin)
	{
		this.plugin = plugin;
	}

	public new void Add(string call)
	{
		base.Add(call);
		Debug.Log(plugin + ": " + call);
	}
}
