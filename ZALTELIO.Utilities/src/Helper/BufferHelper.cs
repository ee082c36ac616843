/*
 * Searches byte arrays for occurrences of a byte pattern. The two-argument Locate tests every
 * offset with IsMatch and reports all matches, overlapping ones included. The three-argument
 * Locate jumps from hit to hit with ByteSearch and skips a fixed stride after each hit. Both use
 * IsEmptyLocate to reject null or impossible inputs, and both return one shared zero-length array
 * when nothing is found.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALTELIO.Utilities.Helper
{
    public static class BufferHelper
    {
        /// <summary>
        /// Shared zero-length result, so a search with no hits allocates no new array.
        /// </summary>
        private static readonly int[] Empty = new int[0];

        public static int[] Locate(this byte[] self, byte[] candidate)
         {
             if (IsEmptyLocate(self, candidate))
                 return Empty;

             var list = new List<int>();

             // Every offset is tried, so overlapping hits all count: searching {1,1,1} for {1,1}
             // gives {0,1}.
             for (var i = 0; i < self.Length; i++)
             {
                 if (!IsMatch(self, i, candidate))
                     continue;

                 list.Add(i);
             }

             return list.Count == 0 ? Empty : list.ToArray();
         }



         private static bool IsMatch(byte[] array, int position, byte[] candidate)
         {
             // Rejects offsets too close to the end to hold the whole pattern, which keeps the
             // loop below inside the array.
             if (candidate.Length > (array.Length - position))
                 return false;

             for (var i = 0; i < candidate.Length; i++)
                 if (array[position + i] != candidate[i])
                     return false;

             return true;
         }

         private static bool IsEmptyLocate(byte[] array, byte[] candidate)
         {
             // True when either array is null or empty, or when the pattern is longer than the
             // data; callers then return Empty.
             return array == null
                 || candidate == null
                 || array.Length == 0
                 || candidate.Length == 0
                 || candidate.Length > array.Length;
         }
         public static int[] Locate(this byte[] self, byte[] candidate, int startPosition)
         {
             var list = new List<int>();
             if (IsEmptyLocate(self, candidate))
                 return Empty;
  
             // startPosition must not be negative, since ByteSearch would then index before the
             // start of the array.
             for (var i = startPosition; i < self.Length; )
             {
                 var position = ByteSearch(self, candidate, i);
                 if (position < 0)
                 {
                     break;
                 }
                 list.Add(position);
                 // After a hit, the next search starts 6400 bytes past that hit's start, so hits
                 // closer together are not reported. For example, hits at 100, 3000 and 7000 yield
                 // {100, 7000}.
                 i = position + 6400;
             }
             return list.Count == 0 ? Empty : list.ToArray();
         }

        /// <summary> 
        /// 获取要查找的二进制块在最初始大的二进制块中的索引位置 
        /// </summary> 
        /// <param name = "searchIn">最初始的二进制块</param> 
        /// <param name = "searchBytes">要查找的二进制块</param> 
        /// <param name = "start">从索引位置0开始</param> 
        /// <returns>索引位置-1表示未找到要查找的二进制块</returns> 
        private static int ByteSearch(byte[] searchIn, byte[] searchBytes, int start = 0)
         {
             int found = -1;
             bool matched = false;
             // Returns the first match at or after start, or -1. A start past the last offset
             // where the pattern fits also gives -1.
             if (searchIn.Length > 0 && searchBytes.Length > 0 && start <= (searchIn.Length - searchBytes.Length) && searchIn.Length >= searchBytes.Length)
             {
                 for (int i = start; i <= (searchIn.Length - searchBytes.Length); i++)
                 {
                     if (searchIn[i] == searchBytes[0])
                     {
                         // A one-byte searchIn can only hold a one-byte pattern, so matching the
                         // first byte is enough there.
                         if (searchIn.Length > 1)
                         {
                             matched = true;
                             for (int y = 1; y <= searchBytes.Length - 1; y++)
                             {
                                 if (searchIn[i + y] != searchBytes[y])
                                 {
                                     matched = false;
                                     break;
                                 }
                             }
                             if (matched)
                             {
                                 found = i;
                                 break;
                             }
                         }
                         else
                         {
                             found = i;
                             break;
                         }
                     }
                 }
             }
             return found;
         }
         
    }
}
