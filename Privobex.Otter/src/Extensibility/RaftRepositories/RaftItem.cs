using System;

namespace Privobex.Otter.Extensibility.RaftRepositories
{
    /// <summary>
    /// Describes an item in a raft.
    /// </summary>
    [Serializable]
    public sealed class RaftItem : IEquatable<RaftItem>
    {
        /// <summary>
        /// Initializes a new <see cref="RaftItem"/> instance with the specified name.
        /// </summary>
        /// <param name="type">The type of the item.</param>
        /// <param name="name">The name of the item. It should be a String that is unique for the item type.</param>
        /// <param name="lastWriteTime">Date the item was last modified.</param>
        public RaftItem(RaftItemType type, string name, DateTime lastWriteTime)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            this.ItemType = type;
            this.ItemName = name;
            this.LastWriteTime = lastWriteTime;
        }

        /// <summary>
        /// Returns a value indicating whether the specified items are equal.
        /// </summary>
        /// <param name="item1">First item.</param>
        /// <param name="item2">Second item.</param>
        /// <returns>True if the specified items are equal; otherwise false.</returns>
        public static bool operator ==(RaftItem item1, RaftItem item2)
        {
            return Equals(item1, item2);
        }
        /// <summary>
        /// Returns a value indicating whether the specified items are not equal.
        /// </summary>
        /// <param name="item1">First item.</param>
        /// <param name="item2">Second item.</param>
        /// <returns>True if the specified items are not equal; otherwise false.</returns>
        public static bool operator !=(RaftItem item1, RaftItem item2)
        {
            return !Equals(item1, item2);
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        public RaftItemType ItemType { get; }
        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        public string ItemName { get; }
        /// <summary>
        /// Gets the date the item was last modified.
        /// </summary>
        public DateTime LastWriteTime { get; }

        /// <summary>
        /// Returns a value indicating whether the specified items are equal.
        /// </summary>
        /// <param name="item1">First item.</param>
        /// <param name="item2">Second item.</param>
        /// <returns>True if the specified items are equal; otherwise false.</returns>
        public static bool Equals(RaftItem item1, RaftItem item2)
        {
            if (object.ReferenceEquals(item1, item2))
                return true;
            if (((object)item1 == null) || ((object)item2 == null))
                return false;
            return (item1.ItemType == item2.ItemType) && (item1.ItemName == item2.ItemName);
        }
        public bool Equals(RaftItem other)
        {
            return RaftItem.Equals(this, other);
        }
        public override bool Equals(object obj)
        {
            return RaftItem.Equals(this, obj as RaftItem);
        }
        public override int GetHashCode()
        {
            return this.ItemType.GetHashCode() ^ this.ItemName.GetHashCode();
        }
    }
}
