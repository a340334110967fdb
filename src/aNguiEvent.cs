using UnityEngine;

/// <summary>
/// Event passed to OnFenmeRelForwardMessage handlers, carrying the sender, the event type and an
/// optional payload.
/// </summary>
public class aNguiEvent
{
	public GameObject fromGameObj;
	public NguiEventType evnetType;
	public object value;
	
	public aNguiEvent(GameObject fromGameObj, NguiEventType evnetType, object value)
	{
		this.fromGameObj = fromGameObj;
		this.evnetType = evnetType;
		this.value = value;
	}
}
