// Stands in for the engine's shapes: Rect, RectOffset, Bounds and Ray.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        float xMinimum, yMinimum, widthValue, heightValue;

        public Rect(float x, float y, float width, float height) { xMinimum = x; yMinimum = y; widthValue = width; heightValue = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public float x { get { return xMinimum; } set { xMinimum = value; } }
        public float y { get { return yMinimum; } set { yMinimum = value; } }
        public float width { get { return widthValue; } set { widthValue = value; } }
        public float height { get { return heightValue; } set { heightValue = value; } }
        public Vector2 position { get { return new Vector2(xMinimum, yMinimum); } set { xMinimum = value.x; yMinimum = value.y; } }
        public Vector2 size { get { return new Vector2(widthValue, heightValue); } set { widthValue = value.x; heightValue = value.y; } }
        public Vector2 center
        {
            get { return new Vector2(xMinimum + widthValue / 2f, yMinimum + heightValue / 2f); }
            set { xMinimum = value.x - widthValue / 2f; yMinimum = value.y - heightValue / 2f; }
        }
        public Vector2 min { get { return new Vector2(xMin, yMin); } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } }

        // Setting an edge keeps the opposite edge where it is.
        public float xMin { get { return Math.Min(xMinimum, xMinimum + widthValue); } set { float oldMax = xMax; xMinimum = value; widthValue = oldMax - value; } }
        /// <summary>
        /// With a negative width or height, xMin and yMin here give the lower edge and xMax and
        /// yMax the upper one. Unity instead gives the stored x or y, and that value plus width or
        /// height. So min, max, Contains and the edge setters differ from Unity for such rects.
        /// </summary>
        public float yMin { get { return Math.Min(yMinimum, yMinimum + heightValue); } set { float oldMax = yMax; yMinimum = value; heightValue = oldMax - value; } }
        public float xMax { get { return Math.Max(xMinimum, xMinimum + widthValue); } set { widthValue = value - xMinimum; } }
        public float yMax { get { return Math.Max(yMinimum, yMinimum + heightValue); } set { heightValue = value - yMinimum; } }

        public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }
        public bool Contains(Vector3 point) { return Contains((Vector2)point); }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }
        public bool Equals(Rect other) { return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height); }
        public override bool Equals(object other) { return other is Rect r && Equals(r); }
        public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
        public override string ToString()
        {
            return "(x:" + x.ToString("F2", CultureInfo.InvariantCulture) + ", y:" + y.ToString("F2", CultureInfo.InvariantCulture)
                + ", width:" + width.ToString("F2", CultureInfo.InvariantCulture) + ", height:" + height.ToString("F2", CultureInfo.InvariantCulture) + ")";
        }
    }

    // Margins in pixels, as GUI styles and tips take them.
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }

        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }

        public Rect Add(Rect rect) { return new Rect(rect.x - left, rect.y - top, rect.width + horizontal, rect.height + vertical); }
        public Rect Remove(Rect rect) { return new Rect(rect.x + left, rect.y + top, rect.width - horizontal, rect.height - vertical); }

        public override string ToString() { return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")"; }
    }

    // An axis-aligned box, kept as centre and half size.
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 centerValue;
        Vector3 extentsValue;

        public Bounds(Vector3 center, Vector3 size) { centerValue = center; extentsValue = size * 0.5f; }

        public Vector3 center { get { return centerValue; } set { centerValue = value; } }
        public Vector3 size { get { return extentsValue * 2f; } set { extentsValue = value * 0.5f; } }
        public Vector3 extents { get { return extentsValue; } set { extentsValue = value; } }
        public Vector3 min { get { return centerValue - extentsValue; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return centerValue + extentsValue; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            extentsValue = (max - min) * 0.5f;
            centerValue = min + extentsValue;
        }

        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        public bool Contains(Vector3 point)
        {
            Vector3 low = min, high = max;
            return point.x >= low.x && point.x <= high.x && point.y >= low.y && point.y <= high.y && point.z >= low.z && point.z <= high.z;
        }

        public Vector3 ClosestPoint(Vector3 point) { return Vector3.Min(Vector3.Max(point, min), max); }
        public float SqrDistance(Vector3 point) { return (ClosestPoint(point) - point).sqrMagnitude; }

        // The slab test: the distance along the ray to where it enters the box.
        public bool IntersectRay(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 low = min, high = max;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (Math.Abs(direction) < 1E-12f)
                {
                    if (origin < low[axis] || origin > high[axis]) { distance = 0f; return false; }
                    continue;
                }
                float first = (low[axis] - origin) / direction, second = (high[axis] - origin) / direction;
                if (first > second) { float swap = first; first = second; second = swap; }
                near = Math.Max(near, first);
                far = Math.Min(far, second);
                if (near > far || far < 0f) { distance = 0f; return false; }
            }
            distance = Math.Max(near, 0f);
            return true;
        }
        public bool IntersectRay(Ray ray) { float distance; return IntersectRay(ray, out distance); }

        public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
        public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
        public bool Equals(Bounds other) { return centerValue.Equals(other.centerValue) && extentsValue.Equals(other.extentsValue); }
        public override bool Equals(object other) { return other is Bounds b && Equals(b); }
        public override int GetHashCode() { return centerValue.GetHashCode() ^ (extentsValue.GetHashCode() << 2); }
        public override string ToString() { return "Center: " + centerValue + ", Extents: " + extentsValue; }
    }

    public struct Ray
    {
        Vector3 originValue;
        Vector3 directionValue;

        public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }

        public Vector3 origin { get { return originValue; } set { originValue = value; } }
        public Vector3 direction { get { return directionValue; } set { directionValue = value.normalized; } }

        public Vector3 GetPoint(float distance) { return originValue + directionValue * distance; }

        public override string ToString() { return "Origin: " + originValue + ", Dir: " + directionValue; }
    }
}
