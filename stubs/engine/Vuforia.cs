// Stand-in for the Vuforia AR SDK and the camera device: only the members that the scripts call.
// The host says what the camera sees: Press for a virtual button, SetStatus for an image target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
        void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
    }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
        public string VirtualButtonName;
        readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();

        public void RegisterEventHandler(IVirtualButtonEventHandler handler) => handlers.Add(handler);

        /// <summary>The camera sees the button of that name pressed, then released.</summary>
        public static void Press(string name)
        {
            foreach (var vb in FindObjectsOfType<VirtualButtonAbstractBehaviour>())
            {
                if (vb.VirtualButtonName != name) continue;
                foreach (var h in vb.handlers) h.OnButtonPressed(vb);
                foreach (var h in vb.handlers) h.OnButtonReleased(vb);
            }
        }
    }

    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour { }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED }

        public string TrackableName;
        Status status = Status.NOT_FOUND;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        /// <summary>The camera finds or loses the image target of that name.</summary>
        public static void SetStatus(string name, Status status)
        {
            foreach (var t in FindObjectsOfType<TrackableBehaviour>())
            {
                if (t.TrackableName != name || t.status == status) continue;
                var previous = t.status;
                t.status = status;
                foreach (var h in t.handlers) h.OnTrackableStateChanged(previous, status);
            }
        }
    }

    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }

        public static CameraDevice Instance { get; } = new CameraDevice();
        public CameraDirection Direction { get; private set; } = CameraDirection.CAMERA_BACK;
        public bool Running { get; private set; } = true;
        bool initialised = true;

        // As on the device, an initialised camera must be de-initialised before Init takes a new direction.
        public bool Init(CameraDirection direction)
        {
            if (initialised) return false;
            initialised = true;
            Direction = direction;
            Console.WriteLine("camera: " + direction);
            return true;
        }

        public bool Deinit()
        {
            initialised = false;
            Console.WriteLine("camera: deinitialised");
            return true;
        }

        public bool Start()
        {
            if (!initialised) return false;
            Running = true;
            Console.WriteLine("camera: started");
            return true;
        }

        public bool Stop()
        {
            Running = false;
            Console.WriteLine("camera: stopped");
            return true;
        }
    }
}
