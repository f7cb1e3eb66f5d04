/// <summary>
/// Declares a parameterless callback delegate and option enums for image effects: bloom mode, blend
/// mode, lens flare style, tweak mode and antialiasing.
/// </summary>
public delegate void Callback();

namespace UnityStandardAssets.ImageEffects
{

public enum HDRBloomMode
{
	Auto,
	On,
	Off,
}

public enum BloomScreenBlendMode
{
	Screen,
	Add,
}

public enum LensflareStyle34
{
	Ghosting,
	Anamorphic,
	Combined,
}

public enum TweakMode34
{
	Basic,
	Complex,
}

public enum AAMode
{
	FXAA2,
	FXAA3Console,
	FXAA1PresetA,
	FXAA1PresetB,
	NFAA,
	SSAA,
	DLAA,
}
}
