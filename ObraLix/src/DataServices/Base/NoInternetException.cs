/*
 * Exception carrying an optional Content string; only the one-argument constructor sets it, and it
 * is not passed on as the exception message.
 */
using System;

namespace ObraLix.DataServices.Base
{
    public class NoInternetException : Exception
    {
        #region Constructor

        public NoInternetException()
        {
        }

        public NoInternetException(string content) : base()
        {
            Content = content;
        }

        #endregion

        #region Calculated Properties

        public string Content { get; }

        #endregion
    }
}
