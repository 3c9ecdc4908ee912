using UnityEngine;
using System;

public static class ArrayHelper
{
	/// <summary>
	/// Determines whether the specified array fits the model array.
	/// </summary>
	/// <param name="A">passed-in array.</param>
	/// <param name="B">model array.</param>
	public static bool AreEqual(object[]	 A, object[] B)
	{
		if (A.Length != B.Length)
		{
			return false;
		}

		for (int i = 0; i < A.Length; i++)
		{
			// Compares by ToString text, so values of different types with the same text count as
			// equal. A null element throws.
			if (A[i].ToString() != B[i].ToString())
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Preserves array data while resizing
	/// </summary>
	public static Array ReDimPreserve(Array inputArray, int newSize)
	{
		// Shrinking drops the tail; growing pads with default values. For example, resizing 5
		// bytes to 8 keeps all 5 and adds three zeros.
		Array newArray;

		//create new array object with same type as input array and new size
		newArray = (Array)Activator.CreateInstance(inputArray.GetType(), newSize);

		//preserve values
		Array.Copy(inputArray, newArray, Math.Min(inputArray.Length, newArray.Length));

		//return new array
		return newArray;
	}
	/// <summary>
	/// Removes an element from a given array
	/// </summary>
	/// <param name="inputArray">The original array</param>
	/// <param name="elementIndex">Index of the node to remove</param>
	/// <returns>The list with that element gone</returns>
	public static Array RemoveElement(Array inputArray, int elementIndex)
	{

		//repopulate node index positions to account for deletion
		for (int i = elementIndex; i < inputArray.GetUpperBound(0); i++)
		{
			//"skip" over removed element by populating current element with next element value
			inputArray.SetValue(inputArray.GetValue(i + 1), i);
		}

		//pass to ReDim method to "downsize" array
		return (ReDimPreserve(inputArray, inputArray.GetUpperBound(0)));
	}
}
