/*
 * Modal window drawer that draws onto a target GameObject, updates, and handles back presses. It
 * exposes its width, height, scale factor, padding and GUIStyle.
 */
using QuaneLio.Common.Scenes;
using UnityEngine;

namespace QuaneLio.Common.UI.API
{
    public interface IModalWindowDrawer : IBackButtonListener
    {
        void Draw(GameObject target);
        void Update();

        float Width { get; }
        float Height { get; }
        float ScaleFactor { get; }
        float Padding { get; }

        GUIStyle ModalViewStyle { get; }
    }
}
