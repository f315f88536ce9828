using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core
{
    /// <summary>
    /// A rectangle in pixels. Passed by value to the native engine, so the field order
    /// (X, Y, Width, Height, all 32-bit) must match the native layout.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct AweRect : IEquatable<AweRect>
    {
        #region Fields

        /// <summary>
        /// A rectangle with all fields zero.
        /// </summary>
        public static readonly AweRect Empty = new AweRect();

        private int x;
        private int y;
        private int width;
        private int height;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a rectangle.
        /// </summary>
        public AweRect(int x, int y, int width, int height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the left edge.
        /// </summary>
        public int X { get { return x; } set { x = value; } }

        /// <summary>
        /// Gets or sets the top edge.
        /// </summary>
        public int Y { get { return y; } set { y = value; } }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int Width { get { return width; } set { width = value; } }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public int Height { get { return height; } set { height = value; } }

        /// <summary>
        /// Gets if the rectangle has no area.
        /// </summary>
        public bool IsEmpty
        {
            get { return width <= 0 || height <= 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces this rectangle with its intersection with <paramref name="rect"/>; when they
        /// do not overlap the result is <see cref="Empty"/>.
        /// </summary>
        public void Intersect(AweRect rect)
        {
            int left = Math.Max(x, rect.x);
            int top = Math.Max(y, rect.y);
            int right = Math.Min(x + width, rect.x + rect.width);
            int bottom = Math.Min(y + height, rect.y + rect.height);

            if (right <= left || bottom <= top)
            {
                this = Empty;
                return;
            }

            x = left;
            y = top;
            width = right - left;
            height = bottom - top;
        }

        /// <summary>
        /// Moves the rectangle by the given amounts.
        /// </summary>
        public void Offset(int dx, int dy)
        {
            x += dx;
            y += dy;
        }

        /// <inheritdoc />
        public bool Equals(AweRect other)
        {
            return x == other.x && y == other.y && width == other.width && height == other.height;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return (obj is AweRect) && Equals((AweRect)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = x;
                hash = (hash * 397) ^ y;
                hash = (hash * 397) ^ width;
                return (hash * 397) ^ height;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("{{X={0},Y={1},Width={2},Height={3}}}", x, y, width, height);
        }

        #endregion

        #region Operators

        /// <summary>
        /// Compares two rectangles field by field.
        /// </summary>
        public static bool operator ==(AweRect left, AweRect right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Compares two rectangles field by field.
        /// </summary>
        public static bool operator !=(AweRect left, AweRect right)
        {
            return !left.Equals(right);
        }

        #endregion
    }
}
