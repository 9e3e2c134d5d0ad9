/*
 * Small helpers over rectangular char arrays that the puzzle parser uses, plus reflection-based
 * creation of nested jagged arrays. Transpose and GetElementsInRow let the parser read a grid
 * column as a row of the transposed array.
 */
using System;

namespace LorvoVan.CrosswordBase.Model.Parser.Impl
{
    public static class ArrayHelper
    {
        /// <summary>
        /// Basic debug string representation of 2 bidimentional char array.
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="arr">Arr.</param>
        public static string ToString(char[,] arr)
        {
            int numRows = arr.GetLength(0);
            int numColumns = arr.GetLength(1);

            string s = string.Empty;

            // Each character is followed by three spaces and each row by two newline characters,
            // so a 1x2 array of 'A' and 'B' gives "A   B   " and then two newlines.
            for (int r = 0; r < numRows; r++)
            {
                for (int c = 0; c < numColumns; c++)
                {
                    s += string.Format("{0}   ", arr[r, c]);
                }

                s += "\n\n";
            }

            return s;
        }

        /// <summary>
        /// Transpose the specified charArray.
        /// </summary>
        /// <param name="charArray">Char array.</param>
        public static char[,] Transpose(char[,] charArray)
        {
            if (charArray == null)
            {
                throw new ArgumentNullException("charArray");
            }

            // The dimensions are swapped: a 2x3 input gives a 3x2 array, with input [i, j] stored
            // at [j, i].
            char[,] transposedArr = new char[charArray.GetLength(1), charArray.GetLength(0)];

            for (int i = 0; i < charArray.GetLength(0); i++)
            {
                for (int j = 0; j < charArray.GetLength(1); j++)
                {
                    transposedArr[j, i] = charArray[i, j];
                }
            }

            return transposedArr;
        }

        /// <summary>
        /// Gets the elements in row.
        /// </summary>
        /// <returns>The elements in row.</returns>
        /// <param name="row">Row.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="srcArray">Source array.</param>
        public static char[] GetElementsInRow(int row, int startIndex, char[,] srcArray)
        {
            int numColumns = srcArray.GetLength(1);
            // Copies from startIndex to the end of the row. For example, 5 columns and startIndex
            // 2 give 3 elements, and a startIndex equal to the column count gives an empty array.
            int resArrLength = numColumns - startIndex;
            char[] resArr = new char[resArrLength];

            for (int i = 0; i < resArrLength; i++)
            {
                resArr[i] = srcArray[row, startIndex + i];
            }

            return resArr;
        }

        public static T CreateJaggedArray<T>(params int[] lengths)
        {
            // T is the full jagged type, such as int[][]. Its element type int[] is the type of
            // the outer array's elements, and lengths gives one length per level, so (2, 3) yields
            // two arrays of three ints each.
            return (T)InitializeJaggedArray(typeof(T).GetElementType(), 0, lengths);
        }

        public static object InitializeJaggedArray(Type type, int index, int[] lengths)
        {
            Array array = Array.CreateInstance(type, lengths[index]);
            Type elementType = type.GetElementType();

            // Recursion stops at a non-array element type. lengths needs one entry for every array
            // level, and extra entries are ignored.
            if (elementType != null)
            {
                for (int i = 0; i < lengths[index]; i++)
                {
                    array.SetValue(
                        InitializeJaggedArray(elementType, index + 1, lengths), i);
                }
            }

            return array;
        }
    }
}
