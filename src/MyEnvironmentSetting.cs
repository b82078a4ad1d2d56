/*
 * Turns off the _USEDITHERMASK_OFF shader keyword for every shader before applying the base
 * environment settings.
 */
using UnityEngine;

public class MyEnvironmentSetting : EnvironmentSetting
{
	public override void Apply()
	{
		Shader.DisableKeyword("_USEDITHERMASK_OFF");
		base.Apply();
	}
}
