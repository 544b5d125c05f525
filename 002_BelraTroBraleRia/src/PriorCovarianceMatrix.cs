using System;
using System.Xml.Serialization;

namespace BelraTro.BraleRia
{
	/// <summary>
	/// A square prior covariance matrix that can be enabled for estimation. The project file
	/// keeps its cells row by row in Values, since a double[,] does not serialize.
	/// </summary>
	public class PriorCovarianceMatrix
	{
		private double[,] adMatrix = new double[0, 0];
		private bool bEnabled = false;

		public bool Enabled
		{
			get { return bEnabled; }
			set { bEnabled = value; }
		}

		/// <summary>
		/// Setting the size keeps the cells that still fit; new cells are 0.
		/// </summary>
		[XmlIgnore]
		public int NumVariables
		{
			get { return adMatrix.GetLength(0); }
			set
			{
				double[,] adNew = new double[value, value];
				int iKeep = Math.Min(value, NumVariables);
				for (int i = 0; i < iKeep; i++)
					for (int j = 0; j < iKeep; j++)
						adNew[i, j] = adMatrix[i, j];
				adMatrix = adNew;
			}
		}

		/// <summary>
		/// The cells row by row. Setting them sizes the matrix from their count.
		/// </summary>
		public double[] Values
		{
			get
			{
				int iSize = NumVariables;
				double[] adValues = new double[iSize * iSize];
				for (int i = 0; i < iSize; i++)
					for (int j = 0; j < iSize; j++)
						adValues[i * iSize + j] = adMatrix[i, j];
				return adValues;
			}
			set
			{
				int iSize = Convert.ToInt32(Math.Sqrt(value.Length));
				adMatrix = new double[iSize, iSize];
				for (int i = 0; i < iSize; i++)
					for (int j = 0; j < iSize; j++)
						adMatrix[i, j] = value[i * iSize + j];
			}
		}

		[XmlIgnore]
		public double this[int i, int j]
		{
			get { return adMatrix[i, j]; }
			set { adMatrix[i, j] = value; }
		}

		public PriorCovarianceMatrix()
		{
		}

		public PriorCovarianceMatrix(int iNumVariables)
		{
			NumVariables = iNumVariables;
		}

		/// <returns>A copy of the cells</returns>
		public double[,] GetMatrix()
		{
			return (double[,])adMatrix.Clone();
		}

		public void SetMatrix(double[,] adNewMatrix)
		{
			adMatrix = (double[,])adNewMatrix.Clone();
		}
	}
}
