/*
 * Maps DateTimes linearly onto floats between minScale and maxScale by their ticks, so the
 * earliest date becomes minScale and the latest becomes maxScale. An empty array, or equal scale
 * bounds, gives null.
 */
using System;

namespace GALVETIX.Common.Utils
{
   public sealed class ArrayUtils
   {
      private ArrayUtils() { }

      public static float[] DateTimeToFloatScale( DateTime[] source, float minScale, float maxScale )
      {
         if ( source.Length == 0 )
            return null;

         if ( minScale == maxScale )
            return null;

         float scale = maxScale-minScale;

         // Get max and min dates
         long min = source[0].Ticks;
         long max = min;
         for ( int i = 0 ; i < source.Length ; i++ )
         {
            min = Math.Min( source[i].Ticks, min );
            max = Math.Max( source[i].Ticks, max );
         }

         // Avoid division by zero
         long range = max -min;

         // Convert DateTime to float
         float[] retVal = new float[source.Length];
         // E.g. ticks 100, 200 and 300 scaled onto 0..10 give 0, 5 and 10. When all dates are
         // equal the range is 0, and every value is minScale.
         for ( int i = 0 ; i < source.Length ; i++ )
            retVal[i] = minScale + ( ( 0 < range ) ? scale*( source[i].Ticks-min )/range : 0 );

         return retVal;
      }
   }
}
