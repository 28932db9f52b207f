/*
 * Fits the main camera's orthographic size to the screen's aspect ratio on every frame, even in
 * edit mode, and again whenever inspector values change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraResizer : CustomAction {

    public int resolution = 1024;    
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
    }

    void Update()
    {
        var cam = Camera.main;
        if (cam == null) return;
        float screenRatio = (float)Screen.width / (float)Screen.height;
        // With 1024 on a 16:9 screen, 1024 / 200 = 5.12, and 5.12 / 1.78 gives about 2.88.
        cam.orthographicSize = resolution / 200f/ screenRatio;
        cam.aspect = screenRatio;
    }

    void OnValidate() {
        Update();
    }
}
