// A stand-in for the MTV3D65 engine's input: it listens to the program's keyboard and mouse
// window messages.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MTV3D65
{
    /// <summary>
    /// In this stub, input arrives only through this program's message loop, with virtual key
    /// codes, whereas the engine reads the keyboard and mouse through DirectInput.
    /// </summary>
    public class TVInputEngine : IMessageFilter
    {
        private bool keyboard, mouse;
        private readonly HashSet<int> keysHeld = new HashSet<int>();
        private readonly bool[] buttons = new bool[3];
        private Point lastPointer;
        private bool pointerSeen;
        private int moveX, moveY, wheel;

        public void Initialize(bool useKeyboard, bool useMouse)
        {
            keyboard = useKeyboard;
            mouse = useMouse;
            Application.AddMessageFilter(this);
        }

        public bool IsKeyPressed(CONST_TV_KEY key)
        {
            return keysHeld.Contains((int)key);
        }

        // The pointer's movement in pixels and the wheel's delta since the previous call.
        public void GetMouseState(ref int x, ref int y, ref bool button1, ref bool button2, ref bool button3,
            ref bool button4, ref int roll)
        {
            x = moveX;
            y = moveY;
            roll = wheel;
            moveX = moveY = wheel = 0;
            button1 = buttons[0];
            button2 = buttons[1];
            button3 = buttons[2];
            button4 = false;
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            switch (m.Msg)
            {
                case 0x100: // WM_KEYDOWN
                case 0x104: // WM_SYSKEYDOWN
                    if (keyboard) { keysHeld.Add((int)wParam); }
                    break;
                case 0x101: // WM_KEYUP
                case 0x105: // WM_SYSKEYUP
                    keysHeld.Remove((int)wParam);
                    break;
                case 0x200: // WM_MOUSEMOVE
                    Point pointer = Control.MousePosition;
                    if (mouse && pointerSeen)
                    {
                        moveX += pointer.X - lastPointer.X;
                        moveY += pointer.Y - lastPointer.Y;
                    }
                    lastPointer = pointer;
                    pointerSeen = true;
                    break;
                case 0x201: case 0x202: // WM_LBUTTONDOWN, WM_LBUTTONUP
                    buttons[0] = m.Msg == 0x201;
                    break;
                case 0x204: case 0x205: // WM_RBUTTONDOWN, WM_RBUTTONUP
                    buttons[1] = m.Msg == 0x204;
                    break;
                case 0x207: case 0x208: // WM_MBUTTONDOWN, WM_MBUTTONUP
                    buttons[2] = m.Msg == 0x207;
                    break;
                case 0x20A: // WM_MOUSEWHEEL: the delta is the high word
                    if (mouse) { wheel += (short)(wParam >> 16); }
                    break;
            }
            return false;
        }
    }
}
