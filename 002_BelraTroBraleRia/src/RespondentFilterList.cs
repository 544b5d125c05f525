namespace BelraTro.BraleRia
{
    using System;
    using System.Xml.Serialization;
    using System.Collections;


    /// <summary>
    /// A list of respondent filters that can be enabled or disabled as a whole.
    /// </summary>
    public class RespondentFilterList
    {
        private ArrayList		aoRespFilters = new ArrayList();
        private bool			bEnabled;


        //----------------------------------------------------
        // Constructed by the Serializer.
        //----------------------------------------------------
        
        /// <returns>array of RespondentFilters included in respondent filter list</returns>
        public RespondentFilter[] Filters
        {
            get
            {
                // An empty list yields a fresh zero-length array, so callers never get null.
                if (aoRespFilters.Count == 0)
                {
                    return new RespondentFilter[0];
                }

                // The array is a copy; replacing or reordering its elements does not change this
                // list.
                RespondentFilter[] aoFilters = new RespondentFilter[aoRespFilters.Count];
                aoRespFilters.CopyTo(aoFilters);
                return aoFilters;
            }
            set
            {
                // The setter appends rather than replaces, so assigning twice keeps the first set
                // too; XmlSerializer relies on this to rebuild the list.
                foreach (RespondentFilter rspfltr in value)
                {
                    Add(rspfltr);
                }
            }
        }
        
        /// <returns>boolean telling if respondent filter is enabled</returns>
        public bool Enabled
        {
            get
            {
                return bEnabled;
            }
            set
            {
                bEnabled = value;
            }
        }

        /// <returns>set/get an individual filter from a specified filter list index</returns>
        [XmlIgnore]
        public RespondentFilter this[int iIdx]
        {
            get
            {
                // The cast throws InvalidCastException if anything other than a RespondentFilter
                // was stored through the setter.
                return (RespondentFilter)aoRespFilters[iIdx];
            }
            set
            {
                aoRespFilters[iIdx] = value;
            }
        }
        

        /// <returns>integer indicating number of filters in respondent filter list</returns>
        [XmlIgnore]
        public int FilterCount
        {
            get
            {
                return aoRespFilters.Count;
            }
        }
        
        #region public methods


        /// <summary>
        /// @brief	Test a respondent against the filter list.
        /// @param	adRespVariable	array of a respondents responses to each variable.
        /// @return	true if all filter critera is met; false otherwise.
        /// </summary>
        public bool Qualify(double[] adRespondentValues)
        {
            // With no filters, or when the list holds only comparators not named below, every
            // respondent qualifies.
            bool    bQualify = true;

            // Stops at the first failed filter, so later filters are not evaluated once bQualify
            // is false.
            for (int i = 0; bQualify && i < aoRespFilters.Count; ++i)
            {
                RespondentFilter respFilter = (RespondentFilter)aoRespFilters[i];

                switch (respFilter.Comparator)
                {
                    case RespondentFilterComparator.Equal:

                        // Variable is 1-based: Variable 1 reads adRespondentValues[0]; Variable 0
                        // or a value past the array length throws IndexOutOfRangeException.
                        if (adRespondentValues[respFilter.Variable-1] != respFilter.CompareValue)
                        {
                            bQualify = false;
                        }
                        break;

                    case RespondentFilterComparator.NotEqual:

                        if (adRespondentValues[respFilter.Variable-1] == respFilter.CompareValue)
                        {
                            bQualify = false;
                        }
                        break;

                    case RespondentFilterComparator.GreaterThan:

                        // Written as a negated test so a NaN response fails the filter; NaN > x is
                        // false, so it disqualifies.
                        if (!(adRespondentValues[respFilter.Variable-1] > respFilter.CompareValue))
                        {
                            bQualify = false;
                        }
                        break;

                    case RespondentFilterComparator.LessThan:

                        if (!(adRespondentValues[respFilter.Variable-1] < respFilter.CompareValue))
                        {
                            bQualify = false;
                        }
                        break;

                    case RespondentFilterComparator.GreaterThanOrEqual:

                        if (!(adRespondentValues[respFilter.Variable-1] >= respFilter.CompareValue))
                        {
                            bQualify = false;
                        }
                        break;

                    case RespondentFilterComparator.LessThanOrEqual:

                        // Note that Qualify does not read Enabled; whether the list is applied at
                        // all is left to the caller.
                        if (!(adRespondentValues[respFilter.Variable-1] <= respFilter.CompareValue))
                        {
                            bQualify = false;
                        }
                        break;
                }
            }
            return bQualify;
        }
        

        /// <summary>
        /// @brief	Adds new respondent filter to the respondent filter list.
        /// @param	filter	  Newly created respondent filter.
        /// @return	index of the added filter in the list.
        /// </summary>
        public int Add(RespondentFilter filter)
        {
            // Returns the new index, which equals FilterCount minus one after the call.
            return aoRespFilters.Add(filter);
        }
        

        /// <summary>
        /// @brief	Removes an existing respondent filter from the respondent filter list.
        /// @param	iIdx	 Index of filter to be removed.
        /// </summary>
        public void Remove(int iIdx)
        {
            // Later filters shift down by one, so indexes held by callers past iIdx become stale.
            aoRespFilters.RemoveAt(iIdx);
        }

        #endregion // public methods
    }
}
