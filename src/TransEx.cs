/*
 * Shared vector and rotation constants plus helpers that move components between axes, for example
 * dropping height to get a ground-plane direction. The 2D results are built in static scratch
 * vectors and returned by value, so each caller gets its own copy.
 */
using UnityEngine;

public static class TransEx
{
	public readonly static Vector3
	V3Zero = Vector3.zero,
	V3Back = Vector3.back,
	V3Right = Vector3.right,
	V3Up = Vector3.up,
  V3Down = Vector3.down,
	V3Forward = Vector3.forward,
	V3Left = Vector3.left,
	V3One = Vector3.one;

	/// <summary>
	/// Vector3.one converts implicitly to a Vector2 here, giving (1, 1).
	/// </summary>
	public readonly static Vector2
	V2Zero = Vector2.zero,
	V2One = Vector3.one;

	public readonly static Quaternion
	RotZero = Quaternion.identity;

	static Vector2 tmpV2;
	//---------------------------------
	//Vector2
	//---------------------------------
	public static Vector2 V3toV2_xz(Vector3 v)
	{
		tmpV2.x = v.x;
		tmpV2.y = v.z;
		return tmpV2;
	}
	/// <summary>
	/// Unity normalizes a zero or near-zero vector to zero, so a purely vertical input gives (0,
	/// 0).
	/// </summary>
	public static Vector2 V3toV2N_xz(Vector3 v)
	{
		tmpV2.x = v.x;
		tmpV2.y = v.z;
		return tmpV2.normalized;
	}
	public static Vector2 V3toV2_xy(Vector3 v)
	{
		tmpV2.x = v.x;
		tmpV2.y = v.y;
		return tmpV2;
	}
	public static Vector2 V3toV2_yz(Vector3 v)
	{
		tmpV2.x = v.y;
		tmpV2.y = v.z;
		return tmpV2;
	}
	//---------------------------------
	//Vector3 xbb
	//---------------------------------
	public static Vector3 V3_x0z(Vector3 v)
	{
		v.y = 0;
		return v;
	}
	public static Vector3 V3N_x0z(Vector3 v)
	{
		v.y = 0;
		return v.normalized;
	}
	/// <summary>
	/// Moves z into y and clears z before normalizing: (3, 7, 4) becomes (3, 4, 0), then (0.6, 0.8,
	/// 0).
	/// </summary>
	public static Vector3 V3N_xyz_to_xz0(Vector3 v)
	{
		v.y = v.z;
		v.z = 0;
		return v.normalized;
	}
	static Vector3 tmpV3;
	public static Vector3 V2toV3_xy0(Vector2 v)
	{
		tmpV3.x = v.x;
		tmpV3.y = v.y;
		tmpV3.z = 0;
		return tmpV3;
	}
	public static Vector3 V2toV3N_xy0(Vector2 v)
	{
		tmpV3.x = v.x;
		tmpV3.y = v.y;
		tmpV3.z = 0;
		return tmpV3.normalized;
	}
	//---------------------------------
	//Vector3 bxb
	//---------------------------------
	public static Vector3 V3_xz0(Vector3 v)
	{
		v.y = v.z;
		v.z = 0;
		return v;
	}
	public static Vector3 V3N_xz0(Vector3 v)
	{
		v.y = v.z;
		v.z = 0;
		return v.normalized;
	}
}
