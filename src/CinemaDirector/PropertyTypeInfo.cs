/*
 * Tags a property's value type; None is 5, so the default is Color (0).
 */
namespace CinemaDirector
{
	public enum PropertyTypeInfo
	{
		Color,
		Double,
		Float,
		Int,
		Long,
		None,
		Quaternion,
		Vector2,
		Vector3,
		Vector4		
	}
}
