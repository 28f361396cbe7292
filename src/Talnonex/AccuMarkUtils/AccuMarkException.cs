/*
 * Exception type for this utility layer that also keeps the message passed to its constructors in
 * Name. The parameterless and serialization constructors leave Name null.
 */
using System;

namespace Talnonex.AccuMarkUtils
{
    public class AccuMarkException : Exception
    {
        private string m_ExceptionName;

        public string Name
        {
            get { return m_ExceptionName; }
        }

        public AccuMarkException() { }

        public AccuMarkException(string Name)
            : base(Name)
        {
            m_ExceptionName = Name;
        }

        public AccuMarkException(string Name, Exception inner)
            : base(Name, inner)
        {
            m_ExceptionName = Name;
        }

        protected AccuMarkException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

    }


}
