using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace Utility
{
    /// <summary>
    /// 更新异常处理
    /// </summary>
    [Serializable]
    public partial class LException : Exception
    {
        /// <summary>
        /// Type and Id describe the entity the exception refers to; the (entityType, id)
        /// constructors set them.
        /// </summary>
        public Type EntityType { get; set; }

        public object Id { get; set; }


        /// <summary>
        /// Creates a new <see cref="LException"/> without an inner exception.
        /// </summary>
        public LException() { }


        /// <summary>
        /// Creates a new <see cref="LException"/> with the given message.
        /// </summary>
        /// <param name="message">A message about the exception.</param>
        public LException(string message) : base(message) { }


        /// <summary>
        /// Creates a new <see cref="LException"/> with the given message.
        /// </summary>
        /// <param name="message">A message about the exception.</param>
        /// <param name="innerException">The exception that caused this exception.</param>
        public LException(string message, Exception innerException) : base(message, innerException) { }


        /// <summary>
        /// Creates a <see cref="LException" /> for the <see cref="LException.EntityType" /> 
        /// and <see cref="LException.Id" />.
        /// </summary>
        /// <param name="entityType">The <see cref="System.Type"/> to load.</param>
        /// <param name="id">The identifier of the instance to load.</param>
        public LException(Type entityType, object id) : this(entityType, id, null) { }

        #region "构造函数"
        /// <summary>
        /// Needed so the exception can be rebuilt on deserialization. EntityType and Id are not
        /// restored here.
        /// </summary>
        protected LException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion "构造函数"
    }
}
