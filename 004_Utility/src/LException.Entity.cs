using System;

namespace Utility
{
    public partial class LException
    {
        /// <summary>
        /// Creates a <see cref="LException" /> for the entity of type <paramref name="entityType"/> with
        /// the identifier <paramref name="id"/>.
        /// </summary>
        public LException(Type entityType, object id, Exception innerException)
            : base(string.Format("{0} (Id: {1})", entityType, id), innerException)
        {
            EntityType = entityType;
            Id = id;
        }
    }
}
