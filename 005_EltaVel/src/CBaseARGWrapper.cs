namespace EltaVel
{
	/// <summary>
	/// NM_IFACE_BASE_ARG を扱うためのクラス
	/// </summary>
	public class CBaseARGWrapper
	{
	}
}
