using System;
using System.Runtime.Serialization;

namespace Agilent.B1500.Nls
{
    /// <summary>
    /// The root class of exceptions whose message is an Nls text, looked up by the exception's class name.
    /// </summary>
    [Serializable]
    public class NlsException : Exception
    {
        #region Constructors
        /// <summary>
        /// Constructs this instance.
        /// </summary>
        public NlsException()
            : base()
        {
        }

        /// <summary>
        /// Constructs this instance from a SystemException, kept as the inner exception.
        /// </summary>
        /// <param name="e">SystemException to create this</param>
        public NlsException(SystemException e)
            : base(null, e)
        {
        }

        /// <summary>
        /// Constructs this instance from the other exception, kept as the inner exception.
        /// </summary>
        /// <param name="e">A NlsException to create this</param>
        public NlsException(NlsException e)
            : base(null, e)
        {
        }

        /// <summary>
        /// Constructs this instance from SerializationInfo and StreamingContext
        /// </summary>
        /// <param name="info">A SerializationInfo</param>
        /// <param name="context">A StreamingContext</param>
        public NlsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructors

        /// <summary>
        /// The Nls text of this exception.
        /// </summary>
        public override string Message
        {
            get
            {
                // The key is the runtime class's full name, so every subclass needs its own text
                // under its full name. Any message given to the base constructor is never shown.
                return this.CreateNlsMessage(this.GetType().FullName).ToString();
            }
        }

        /// <summary>
        /// Makes a name unique to this exception's class, to store a value in a SerializationInfo.
        /// </summary>
        /// <param name="name">The name of the value.</param>
        /// <returns>The name qualified by the class name.</returns>
        protected string Qualify(string name)
        {
            // The prefix is the runtime class, so the value must be read back by an object of that
            // same class. For class A.B and name "C" this gives "A.B.C".
            return this.GetType().FullName + "." + name;
        }

        /// <summary>
        /// Returns Nls message needed to show this Exception.
        /// </summary>
        /// <param name="key">The key associated with Nls resource id.</param>
        /// <returns>An instance of NlsMessage.</returns>
        protected virtual NlsMessage CreateNlsMessage(string key)
        {
            // With no parameters the text must not hold placeholders such as {0}, or String.Format
            // throws FormatException. Subclasses override this to supply the values.
            return new NlsMessage(key, new object[0]);
        }
    }
}
