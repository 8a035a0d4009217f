using System;

namespace OpenSunTracker.RestClient
{
    /// <summary>
    /// Exception for rest client
    /// </summary>
    public class OSTException : Exception 
    {
        /// <summary>
        /// create exception with error message
        /// </summary>
        /// <param name="errorMessage">error message</param>
        public OSTException(string errorMessage)
            : base(errorMessage)
        { }

        /// <summary>
        /// create exception with error message and inner exception
        /// </summary>
        /// <param name="errorMessage">error</param>
        /// <param name="innerEx">inner exception</param>
        public OSTException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        { }
    }
}
