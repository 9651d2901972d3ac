/*
 * Parses strings into doubles, ints and Points, reporting success by the return value instead of
 * throwing, and supplies fixed integer constants; SplineDrawer takes its number of curve segments
 * from SplineConstant.
 */
using System;
using System.Drawing;

namespace Draw2
{
	public partial class MathUtil {
		public static  int MaxPointNumber() {
		  return 1000;
		}
		
		public static int MinPointDistance() {
		  return 3;
		}
		
		/// <summary>
		/// Any parse exception, including null or overflowing input, is caught and gives false,
		/// leaving DValue unchanged.
		/// </summary>
		public static bool MakeDouble(String Value, ref double DValue) {
		  try {
		    DValue = System.Double.Parse(Value);
		    return true;
		  } catch {
		    return false;
		  }
		}
		
		public static bool MakeInt(String Value, ref int IValue) {
		  try {
		    IValue = Int32.Parse(Value);
		    return true;
		  } catch {
		    return false;
		  }
		}
		
		public static int SplineConstant() {
		  return 100;
		}

        /// <summary>
        /// X is assigned before Value2 is parsed, so a bad Value2 returns false with StPoint.X
        /// already changed.
        /// </summary>
        public static bool MakePoint(String Value1,String Value2,ref Point StPoint) {
            try {
                StPoint.X = Int32.Parse(Value1);
                StPoint.Y = Int32.Parse(Value2);
                return true;
            }
            catch {
                return false;
            }
        }

        public static int DrawConstant() {
            return 5000 * 3000;
        }
	}
}
