// Stand-in for the game engine's maths (UnityEngine): degrees, y up, z forward, Euler angles applied Z, then X,
// then Y. System.Numerics does the quaternion arithmetic.
using System;
using Numerics= System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector3 == treats nearly equal vectors as equal, but this stub defines no == or !=,
	/// so vectors compare only through Distance or their fields.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float X, float Y, float Z)
		{
			x= X;
			y= Y;
			z= Z;
		}

		public static Vector3 zero {get{return new Vector3(0f, 0f, 0f);}}
		public static Vector3 up {get{return new Vector3(0f, 1f, 0f);}}
		public static Vector3 down {get{return new Vector3(0f, -1f, 0f);}}
		public static Vector3 forward {get{return new Vector3(0f, 0f, 1f);}}
		public static Vector3 back {get{return new Vector3(0f, 0f, -1f);}}
		public static Vector3 right {get{return new Vector3(1f, 0f, 0f);}}
		public float magnitude {get{return (float)Math.Sqrt(Dot(this, this));}}

		public static float Dot(Vector3 A, Vector3 B)
		{
			return (A.x * B.x) + (A.y * B.y) + (A.z * B.z);
		}

		public static float Distance(Vector3 A, Vector3 B)
		{
			return (A - B).magnitude;
		}

		public static Vector3 Lerp(Vector3 A, Vector3 B, float T)
		{
			return A + ((B - A) * Mathf.Clamp01(T));
		}

		public static Vector3 operator +(Vector3 A, Vector3 B) {return new Vector3(A.x + B.x, A.y + B.y, A.z + B.z);}
		public static Vector3 operator -(Vector3 A, Vector3 B) {return new Vector3(A.x - B.x, A.y - B.y, A.z - B.z);}
		public static Vector3 operator -(Vector3 A) {return new Vector3(-A.x, -A.y, -A.z);}
		public static Vector3 operator *(Vector3 A, float F) {return new Vector3(A.x * F, A.y * F, A.z * F);}
		public static Vector3 operator *(float F, Vector3 A) {return A * F;}
		public static Vector3 operator /(Vector3 A, float F) {return new Vector3(A.x / F, A.y / F, A.z / F);}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// No == here either; Unity's Quaternion == counts two rotations as equal when their dot
	/// product is near 1.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float X, float Y, float Z, float W)
		{
			x= X;
			y= Y;
			z= Z;
			w= W;
		}

		Numerics.Quaternion Value {get{return new Numerics.Quaternion(x, y, z, w);}}

		static Quaternion From(Numerics.Quaternion Q)
		{
			return new Quaternion(Q.X, Q.Y, Q.Z, Q.W);
		}

		static Quaternion AngleAxis(float Angle, Vector3 Axis)
		{
			return From(Numerics.Quaternion.CreateFromAxisAngle(new Numerics.Vector3(Axis.x, Axis.y, Axis.z), Angle * Mathf.Deg2Rad));
		}

		public static Quaternion identity {get{return new Quaternion(0f, 0f, 0f, 1f);}}

		public static Quaternion Euler(float X, float Y, float Z)
		{
			return AngleAxis(Y, Vector3.up) * AngleAxis(X, Vector3.right) * AngleAxis(Z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 Angles)
		{
			return Euler(Angles.x, Angles.y, Angles.z);
		}

		// Each angle in 0 to 360, read back from where the rotation takes the axes.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 Forward= this * Vector3.forward;
				Vector3 Right= this * Vector3.right;
				Vector3 Up= this * Vector3.up;
				float Pitch= -(float)Math.Asin(Mathf.Clamp(Forward.y, -1f, 1f)) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(Pitch, 360f), Mathf.Repeat(Mathf.Atan2(Forward.x, Forward.z) * Mathf.Rad2Deg, 360f), Mathf.Repeat(Mathf.Atan2(Right.y, Up.y) * Mathf.Rad2Deg, 360f));
			}
		}

		// Faces the direction with no roll, y staying up.
		public static Quaternion LookRotation(Vector3 Forward)
		{
			float Flat= (float)Math.Sqrt((Forward.x * Forward.x) + (Forward.z * Forward.z));
			return Euler(-Mathf.Atan2(Forward.y, Flat) * Mathf.Rad2Deg, Mathf.Atan2(Forward.x, Forward.z) * Mathf.Rad2Deg, 0f);
		}

		public static Quaternion Lerp(Quaternion A, Quaternion B, float T)
		{
			return From(Numerics.Quaternion.Lerp(A.Value, B.Value, Mathf.Clamp01(T)));
		}

		public static Quaternion Inverse(Quaternion Q)
		{
			return From(Numerics.Quaternion.Inverse(Q.Value));
		}

		public static Quaternion operator *(Quaternion A, Quaternion B)
		{
			return From(A.Value * B.Value);
		}

		public static Vector3 operator *(Quaternion Q, Vector3 V)
		{
			Numerics.Vector3 Turned= Numerics.Vector3.Transform(new Numerics.Vector3(V.x, V.y, V.z), Q.Value);
			return new Vector3(Turned.X, Turned.Y, Turned.Z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg= 57.29578f;
		public const float Deg2Rad= 0.01745329f;

		public static float Abs(float F) {return Math.Abs(F);}
		public static int Abs(int I) {return Math.Abs(I);}
		public static float Atan2(float Y, float X) {return (float)Math.Atan2(Y, X);}
		public static float Max(float A, float B) {return Math.Max(A, B);}
		public static float Clamp(float Value, float Min, float Max) {return Math.Min(Math.Max(Value, Min), Max);}
		public static float Clamp01(float Value) {return Clamp(Value, 0f, 1f);}
		public static int RoundToInt(float F) {return (int)Math.Round(F);}

		public static float Repeat(float T, float Length)
		{
			return Clamp(T - ((float)Math.Floor(T / Length) * Length), 0f, Length);
		}

		// The shortest turn from Current to Target, from -180 to 180.
		public static float DeltaAngle(float Current, float Target)
		{
			float Delta= Repeat(Target - Current, 360f);
			return (Delta > 180f) ? Delta - 360f : Delta;
		}

		public static float LerpAngle(float A, float B, float T)
		{
			return A + (DeltaAngle(A, B) * Clamp01(T));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float R, float G, float B, float A)
		{
			r= R;
			g= G;
			b= B;
			a= A;
		}

		public static Color white {get{return new Color(1f, 1f, 1f, 1f);}}
	}

	public static class Random
	{
		static System.Random Source= new System.Random();

		// From Min up to, not including, Max.
		public static int Range(int Min, int Max)
		{
			return Source.Next(Min, Max);
		}
	}
}
