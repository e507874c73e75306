using System;

using AOT;

namespace UnityEngine.XR.iOS
{
    /// <summary>
    /// Values are explicit; a long outside them still casts to this type but matches no named
    /// member.
    /// </summary>
    public enum ARErrorCode : long
    {
        ARErrorCodeUnsupportedConfiguration = 100,

        ARErrorCodeSensorUnavailable = 101,

        ARErrorCodeSensorFailed = 102,

        ARErrorCodeWorldTrackingFailed = 200
    }

    /// <summary>
    /// Structs default to sequential layout, so field order is the memory order; keep it if native
    /// code fills this struct.
    /// </summary>
    [Serializable]
    public struct UnityVideoParams {
        public int yWidth;
        public int yHeight;
        public int screenOrientation;
        public float texCoordScale;
        public IntPtr cvPixelBufferPtr;
    };

    /// <summary>
    /// Same shape as ARUserAnchor, but the identifier is a raw pointer rather than a string.
    /// </summary>
    public struct UnityARUserAnchorData
    {
        public IntPtr ptrIdentifier;
        public Matrix4x4 transform;
    };

    public struct ARUserAnchor
    {
        public string identifier;
        public Matrix4x4 transform;
    };

    public struct ARFrame
    {
        public double timestamp;
        public IntPtr capturedImage;
        public ARCamera camera;
        ARLightEstimate lightEstimate;
    }

    public struct ARCamera
    {
        public ARTrackingState trackingState;
        public ARTrackingStateReason trackingReason;
        public Matrix4x4 worldTransform;
        public UnityARMatrix4x4 projectionMatrix;
    }

    /// <summary>
    /// Float fields, unlike the double held by ARLightEstimate.
    /// </summary>
    [Serializable]
    public struct UnityARLightEstimate
    {
        public float ambientIntensity;
        public float ambientColorTemperature;
    }

    public struct ARLightEstimate
    {
        public double ambientIntensity;
    }

    public enum ARTrackingState
    {
        ARTrackingStateNotAvailable,
        ARTrackingStateLimited,
        ARTrackingStateNormal
    }

    public enum ARTrackingStateReason
    {
        ARTrackingStateReasonNone,
        ARTrackingStateReasonInitializing,
        ARTrackingStateReasonExcessiveMotion,
        ARTrackingStateReasonInsufficientFeatures
    }

    /// <summary>
    /// Later members continue from 0: Limited is 1, Poor 2, Good 3.
    /// </summary>
    public enum ARTrackingQuality : long
    {
        ARTrackingQualityNotAvailable = 0,
        ARTrackingQualityLimited,
        ARTrackingQualityPoor,
        ARTrackingQualityGood
    }
    public struct ARPoint
    {
        public double x;
        public double y;
    };

    public struct ARSize
    {
        public double width;
        public double height;
    };

    public struct ARRect
    {
        public ARPoint origin;
        public ARSize size;
    };

    /// <summary>
    /// Separate luma (Y) and chroma (CbCr) handles; both are needed to build a full-colour image.
    /// </summary>
    public struct ARTextureHandles
    {
        public IntPtr textureY;
        public IntPtr textureCbCr;
    }

    /// <summary>
    /// Bit flags that combine with |; FeaturePoint | ExistingPlane is 1 + 8 = 9.
    /// </summary>
    [Flags]
    public enum ARHitTestResultType : long
    {
        // Result type from intersecting the nearest feature point.
        ARHitTestResultTypeFeaturePoint = (1 << 0),

        // Result type from intersecting a horizontal plane estimate, determined for the current frame.
        ARHitTestResultTypeHorizontalPlane = (1 << 1),

        // Result type from intersecting a vertical plane estimate, determined for the current frame.
        ARHitTestResultTypeVerticalPlane = (1 << 2),

        // Result type from intersecting with an existing plane anchor.
        ARHitTestResultTypeExistingPlane = (1 << 3),

        // Result type from intersecting with an existing plane anchor, taking into account the plane’s extent.
        ARHitTestResultTypeExistingPlaneUsingExtent = (1 << 4)
    };

    public struct ARHitTestResult
    {
        public ARHitTestResultType type;
        public double distance;
        public Matrix4x4 localTransform;
        public Matrix4x4 worldTransform;
        public string anchorIdentifier;
        public bool isValid;
    };

    /// <summary>
    /// Matches ARHitTestResult except the anchor is a pointer rather than an identifier string.
    /// </summary>
    public struct UnityARHitTestResult
    {
        public ARHitTestResultType type;
        public double distance;
        public Matrix4x4 localTransform;
        public Matrix4x4 worldTransform;
        public IntPtr anchor;
        public bool isValid;
    };

    /// <summary>
    /// Its only member is 0, so a default-initialized alignment reads as horizontal.
    /// </summary>
    public enum ARPlaneAnchorAlignment : long
    {
        ARPlaneAnchorAlignmentHorizontal = 0
    };
    public struct ARPlaneAnchor
    {
        public string identifier;
        public Matrix4x4 transform;
        public ARPlaneAnchorAlignment alignment;
        public Vector3 center;
        public Vector3 extent;
    };

    public struct ARAnchor
    {
        public string identifier;
        public Matrix4x4 transform;             // world matrix for this anchor.  note that not all anchors have rotations.  if an anchor is a plane anchor, its rotation will always be identity.
    };

    /// <summary>
    /// None is 0, so an unset detection mode reads as None.
    /// </summary>
    public enum UnityARPlaneDetection
    {
        None,
        Horizontal
    };

    public enum UnityARAlignment
    {
        UnityARAlignmentGravity,
        UnityARAlignmentGravityAndHeading,
        UnityARAlignmentCamera
    };

    /// <summary>
    /// Bit values that can be combined; both options together are 3.
    /// </summary>
    public enum UnityARSessionRunOption
    {
        // reset tracking and/or remove existing anchor
        // if this is not set, the previous state of the configuration will be used
        ARSessionRunOptionResetTracking = (1 << 0),

        // will remove the provided anchors
        ARSessionRunOptionRemoveExistingAnchors = (1 << 1),
    };

}
