using System.Linq;
using UnityEngine;

/// <summary>
/// Runs every OrderedCommand on this GameObject and its children, sorted by order.
/// </summary>
public class CommandSet : Command
{
	public override void Execute () {
		// Collected on every run, inactive children included, so the set works before it is ever
		// enabled and picks up steps added later.
		var commands = GetComponentsInChildren<OrderedCommand> (true).OrderBy (command => command.order).ToList ();
		foreach (OrderedCommand command in commands) {
			command.Execute ();
		}
	}
}
