/*
 * Reads every number in a matrix file into a flat list, in file order. Matrix turns that list into
 * a square covariance matrix filled row by row. It rebuilds the matrix on each get and returns
 * null when no number was read.
 */
using System;
using System.Collections;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// Implements a wrapper to the native MTRX file structure.
	/// </summary>
	internal class MTRXFile : ImportFile
	{
		private ArrayList aoMatrix = new ArrayList();

		public PriorCovarianceMatrix	Matrix
		{
			get
			{
				if (aoMatrix.Count == 0)
				{
					return null;
				}
				
				// The covariance matrix must be square
				int iDimensions = Convert.ToInt32(Math.Sqrt(aoMatrix.Count));
				// Example: 9 values give a 3 by 3 matrix; 8 values also round to 3, and since 9 is
				// not 8 this throws.
				if (iDimensions * iDimensions != aoMatrix.Count)
				{
					throw(new Exception("The prior covariance matrix is not square"));
				}

				PriorCovarianceMatrix	oMatrix = new PriorCovarianceMatrix(iDimensions);
				int iVal = 0;
				for (int i=0; i<iDimensions; i++)
				{
					for (int j=0; j<iDimensions; j++)
					{
						// Row-major filling: value number 5, counted from 0, lands at [1, 2].
						oMatrix[i, j] = (double)aoMatrix[iVal++];
					}
				}

				return oMatrix;
			}
		}
		
		public MTRXFile()
		{
		}

		public MTRXFile(string strFileName)
		{
			Open(strFileName);
			Read();
		}

		public void Read()
		{
			try
			{
				while (filData.PeekToken())
				{
					aoMatrix.Add(filData.ReadDouble());
				}
			}
			finally
			{
				Close();
			}
		}
	}
}
