/*
 * Serializable enum of common shader texture property names, with Other as catch-all.
 */
namespace DCM
{
	[System.Serializable]
	public enum CommonShaderProperties
	{
		_MainTex = 0,
		_BumpMap = 1,
		_Cube = 2,
		_DecalTex = 3,
		_Detail = 4,
		_ParallaxMap = 5,
		Other = 6,
	}
}
