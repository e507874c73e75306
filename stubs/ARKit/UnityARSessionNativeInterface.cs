// Stand-in for the ARKit plugin's session (UnityEngine.XR.iOS; not available here): the device
// does not support ARKit, so the session just keeps the clip planes it is given and answers a
// neutral light estimate (AmbientIntensity, a setting; 1000 lumens is neutral).
namespace UnityEngine.XR.iOS
{
    public class UnityARSessionNativeInterface
    {
        public static float AmbientIntensity = 1000f;

        static UnityARSessionNativeInterface _session;

        public static UnityARSessionNativeInterface GetARSessionNativeInterface()
        {
            return _session ?? (_session = new UnityARSessionNativeInterface());
        }

        public float NearClipPlane { get; private set; }
        public float FarClipPlane { get; private set; }

        public float GetARAmbientIntensity()
        {
            return AmbientIntensity;
        }

        public void SetCameraClipPlanes(float nearZ, float farZ)
        {
            NearClipPlane = nearZ;
            FarClipPlane = farZ;
        }
    }

    public struct UnityARMatrix4x4
    {
        public Vector4 column0;
        public Vector4 column1;
        public Vector4 column2;
        public Vector4 column3;
    }
}
