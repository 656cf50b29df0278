/*
 * Holds numeric helpers for combat. The first group turns a stat amount into a bonus or penalty in
 * four modes, chosen by flag in a fixed order: rating, then reciprocal, then percent, then flat.
 * The second group runs 2D tests on whether a point or circle touches a four-cornered area.
 * IsSegmentWithinRadius combines the inside test, the edge distances and the corner distances.
 */
namespace Equipment
{
	using UnityEngine;

	public static class CombatFormulas
    {
		static public float FixedRatio ( float first, float second, float third)
		{
			float qua = 0.9f;
			return qua;
		}
		static public float FixedRatioSecondary ( float first, float second, float third)
		{
			float qua = 0.9f;

			return qua;
		}
		static public float FixedRatioThird ( float first, float second, float third)
		{
			float qua = 0.9f;

			return qua;
		}
		static public float FixedRatioFourth ( float first, float second, float third)
		{
			float qua = 0.9f;

			return qua;
		}
		static public float FixedRatioWithLevel ( float first, float second, float third, float level)
		{
			float qua = 0.9f;

			return qua;
		}
		static public float FixedRatioFifth ( float first, float second, float third)
		{
			float qua = 0.9f;

			return qua;
		}
		static public float FixedRatioWithLevels ( float first, float second, float third, float level, float otherLevel)
		{
			float qua = 0.9f;

			return qua;
		}
		/// <summary>
		/// Rating 2500 gives 1.0 and percent 20 gives 0.2. Reciprocal adds amount to 100/baseValue
		/// and returns the change: base 50, amount 1 gives 100/(2+1) − 50 = −16.67.
		/// </summary>
		static public float CalculateDamageBonus ( float baseValue, float amount, bool isPercent, bool isReciprocal, bool isRating)
		{
			if (isRating)
			{
				return amount * 0.0004f;
			}
			else if (isReciprocal)
			{
				float val = 100.0f / (100.0f / baseValue + amount);
				val -= baseValue;
				return val;
			}
			else if (isPercent)
			{
				return amount * 0.01f;
			}
			else
			{
				return amount;
			}
			
		}
		/// <summary>
		/// Gives the same magnitudes as CalculateDamageBonus with the sign flipped; in the
		/// reciprocal case base 50, amount 1 gives +16.67.
		/// </summary>
		static public float CalculateDamagePenalty ( float baseValue, float amount, bool isPercent, bool isReciprocal, bool isRating)
		{
			if (isRating)
			{
				return -amount * 0.0004f;
			}
			else if (isReciprocal)
			{
				float val = 100.0f / (100.0f / baseValue + amount);
				val = baseValue - val;
				return val;
			}
			else if (isPercent)
			{
				return -amount * 0.01f;
			}
			else
			{
				return -amount;
			}

		}
		static public float CalculateScaledDamage ( float baseValue, float amount, bool isPercent, bool isReciprocal, bool isRating)
		{
			// Amount becomes a fraction of baseValue; the rating and percent branches reduce to
			// baseValue * amount, so base 200, amount 10 gives 20 in every branch but reciprocal.
			amount *= 0.01f;
			if (isRating)
			{
				return baseValue * 2500.0f * amount * 0.0004f;
			}
			else if (isReciprocal)
			{
				// Works out to baseValue/(1+amount) − baseValue: base 50, amount 100 gives
				// 100/(2+2) − 50 = −25.
				float val = 100.0f / baseValue;
				val = 100.0f/(val + val * amount);
				val -= baseValue;
				return val;
			}
			else if (isPercent)
			{
				return baseValue * 100.0f * amount * 0.01f;
			}
			else
			{
				return baseValue * amount;
			}
			
		}
		static public float CalculateScaledPenalty ( float baseValue, float amount, bool isPercent, bool isReciprocal, bool isRating)
		{
			amount *= 0.01f;
			if (isRating)
			{
				return baseValue * 2500.0f * amount * -0.0004f;
			}
			else if (isReciprocal)
			{
				float val = 100.0f / baseValue;
				val = 100.0f / (val + val * amount);
				val = baseValue - val;
				return val;
			}
			else if (isPercent)
			{
				return baseValue * 100.0f * amount * -0.01f;
			}
			else
			{
				return -(baseValue * amount);
			}
			
		}
		/// <summary>
		/// Z component of the cross product of first−origin and second−origin: positive when second
		/// lies counter-clockwise of first around origin, zero when all three are collinear.
		/// </summary>
		static public float CrossProductOrientation ( Vector2 first, Vector2 second, Vector2 origin)
		{
			return ( first.x - origin.x ) * ( second.y - origin.y ) - ( second.x - origin.x ) * ( first.y - origin.y );
		}
		/// <summary>
		/// True when point lies between the lines of the opposite edges corner1–corner2 and
		/// corner3–corner4, and also between corner4–corner1 and corner3–corner2. For a convex quad
		/// with corners in order, this means inside or on its border.
		/// </summary>
		static public bool SegmentsIntersect ( Vector2 corner1, Vector2 corner2, Vector2 corner3, Vector2 corner4, Vector2 point)
		{
			if ( CrossProductOrientation ( point, corner1, corner2 ) * CrossProductOrientation ( point, corner4, corner3 ) <= 0 && CrossProductOrientation ( point, corner4, corner1 ) * CrossProductOrientation ( point, corner3, corner2 ) <= 0 )
			{
				return true;
			}
			return false;
		}
		static public float PointToLineDistance ( Vector2 lineStart, Vector2 lineEnd, Vector2 point)
		{
			float val = 0;
			// A vertical line would divide by zero below, so the horizontal gap is returned
			// instead.
			if (lineStart.x == lineEnd.x)
			{
				val = Mathf.Abs(point.x - lineStart.x);
				return val;
			}
			float dblA = (lineEnd.y - lineStart.y) / (lineEnd.x - lineStart.x);
			float dblB = (lineEnd.x * lineStart.y - lineStart.x * lineEnd.y) / (lineEnd.x - lineStart.x);
        
			// Distance from the line y = A·x + B: for (0,0)–(2,2) and point (0,2), A = 1 and B =
			// 0, giving 2/√2 ≈ 1.41.
			val = Mathf.Abs(dblA * point.x - point.y + dblB) / Mathf.Sqrt(dblA * dblA + 1);
			return val;
		}
		static public bool IsSegmentWithinRadius ( Vector2 corner1, Vector2 corner2, Vector2 corner3, Vector2 corner4, Vector2 center, float radius)
		{
			if ( SegmentsIntersect ( corner1, corner2 , corner3 , corner4 , center ))
			{
				return true;
			}

			float val = 0;
            
			val = PointToLineDistance ( corner1 ,corner2 , center );
			if ( val <= radius )
			{
				val = val * val;
				// By Pythagoras, these are the squared distances from each end to the foot of the
				// perpendicular. The foot lies on the edge only if the larger one is at most the
				// squared edge length. Edge (0,0)–(4,0), centre (2,1): 4 ≤ 16, a hit. Centre
				// (6,1): 36 > 16, no hit.
				float tempVal1 = ( center - corner1).sqrMagnitude - val;
				float tempVal2 = ( center - corner2 ).sqrMagnitude - val;
				float maxVal = tempVal1 > tempVal2 ? tempVal1 : tempVal2;
				if (maxVal <= (corner1 - corner2).sqrMagnitude)
				{
					return true;
				}
            
			}
        
			val = PointToLineDistance ( corner2 , corner3 ,center );
			if ( val <= radius )
			{
				val = val * val;
				float tempVal1 = ( center - corner2).sqrMagnitude - val;
				float tempVal2 = ( center - corner3 ).sqrMagnitude - val;
				float maxVal = tempVal1 > tempVal2 ? tempVal1 : tempVal2;
				if (maxVal <= (corner2 - corner3).sqrMagnitude)
				{
					return true;
				}
            
			}
            
			val = PointToLineDistance ( corner3 , corner4 , center );
			if ( val <= radius )
			{
				val = val * val;
				float tempVal1 = ( center - corner3).sqrMagnitude - val;
				float tempVal2 = ( center - corner4 ).sqrMagnitude - val;
				float maxVal = tempVal1 > tempVal2 ? tempVal1 : tempVal2;
				if (maxVal <= (corner3 - corner4).sqrMagnitude)
				{
					return true;
				}
            
			}
        
			val = PointToLineDistance ( corner4 , corner1 , center );
			if ( val <= radius )
			{
				val = val * val;
				float tempVal1 = ( center - corner4).sqrMagnitude - val;
				float tempVal2 = ( center - corner1 ).sqrMagnitude - val;
				float maxVal = tempVal1 > tempVal2 ? tempVal1 : tempVal2;
				if (maxVal <= (corner4 - corner1).sqrMagnitude)
				{
					return true;
				}
			}
        
			// A corner inside the circle also counts, which catches circles that touch a corner
			// while every perpendicular foot falls outside its edge.
			Vector2 vec  = corner1 - center;
			float dblCircleR = radius * radius;
			if (vec.sqrMagnitude <= dblCircleR)
			{
				return true;
			}
        
			vec = corner2 - center;
			if (vec.sqrMagnitude <= dblCircleR)
			{
				return true;
			}
        
			vec = corner3 - center;
			if (vec.sqrMagnitude <= dblCircleR)
			{
				return true;
			}
        
        
			vec = corner4 - center;
			if ( vec.sqrMagnitude <= dblCircleR )
			{
				return true;
			}
        
			return false;
		}
	}
}
