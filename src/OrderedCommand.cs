using UnityEngine;

/// <summary>
/// A step of a CommandSet. The set runs its steps from the lowest order up; equal orders keep
/// their place in the hierarchy.
/// </summary>
public abstract class OrderedCommand : Command
{
	public int order;
}
