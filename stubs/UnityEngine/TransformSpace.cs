// Stands in for the engine's Transform space math: local and world position, rotation and scale.
namespace UnityEngine
{
    public partial class Transform
    {
        Vector3 localPositionValue = Vector3.zero;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        // A world position and rotation kept across a change of parent.
        internal sealed class WorldPlace
        {
            public Vector3 position;
            public Quaternion rotation;
            public Vector3 scale;
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            // Setting a local value marks only this transform's hasChanged and leaves its
            // children's flags as they are. Unity also sets the flag on the children whose world
            // place moves with the parent.
            set { localPositionValue = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // The world scale, taking the parents' scales along the axes (rotation ignored).
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPositionValue, localRotationValue, localScaleValue);
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        // A point of this transform's local space in world space.
        public Vector3 TransformPoint(Vector3 point)
        {
            for (Transform each = this; each != null; each = each.parentTransform)
                point = each.localRotationValue * Vector3.Scale(each.localScaleValue, point) + each.localPositionValue;
            return point;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTransform != null)
                point = parentTransform.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotationValue) * (point - localPositionValue), localScaleValue);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        // A vector of local space in world space: rotated and scaled, not moved.
        public Vector3 TransformVector(Vector3 vector)
        {
            return TransformPoint(vector) - TransformPoint(Vector3.zero);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            return InverseTransformPoint(vector) - InverseTransformPoint(Vector3.zero);
        }

        static Vector3 Divide(Vector3 value, Vector3 scale)
        {
            return new Vector3(scale.x != 0f ? value.x / scale.x : 0f, scale.y != 0f ? value.y / scale.y : 0f, scale.z != 0f ? value.z / scale.z : 0f);
        }

        // Moves along the transform's own axes.
        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        // Turns about the transform's own axes by the Euler angles.
        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotationValue * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotationValue * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
                rotation = Quaternion.LookRotation(direction, worldUp);
        }

        internal WorldPlace CaptureWorldPlace()
        {
            return new WorldPlace { position = position, rotation = rotation, scale = lossyScale };
        }

        internal void RestoreWorldPlace(WorldPlace place)
        {
            position = place.position;
            rotation = place.rotation;
            Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
            localScale = Divide(place.scale, parentScale);
        }

        internal void CopyLocalPlace(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }
    }
}
