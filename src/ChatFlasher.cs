/*
 * Makes a button alternate between its resting colour and flashColor while flashing is switched on
 * through ShouldFlash. SetNormalColor changes the resting colour without breaking the cycle.
 */
using UnityEngine;

public sealed class ChatFlasher : MonoBehaviour
{
    Color normal = Color.black;

    public UIButton sprite;
    public UILabel label;
    public Color flashColor = Color.white;
    public float rate = 1f;

    bool startFlashing = false;
    float timer = 0;
    bool isFlashing = false;

    void Start()
    {
        normal = sprite.defaultColor;
    }

    public void SetNormalColor(Color _c)
    {
        normal = _c;
        sprite.defaultColor = isFlashing ? flashColor : normal;
        // Switching isEnabled off and back on makes the button refresh its displayed state, so the
        // new defaultColor shows at once.
        sprite.isEnabled = false;
        sprite.isEnabled = true;
    }

    public void SetLabel(string _text)
    {
        if(label != null)
            label.text = _text;
    }

    void Update()
    {
        if(startFlashing)
        {
            timer += Time.deltaTime;
            if(timer > rate)
            {
                isFlashing = !isFlashing;
                sprite.defaultColor = (isFlashing) ? flashColor : normal;
                sprite.isEnabled = false;
                sprite.isEnabled = true;
                // Subtracting instead of zeroing keeps the overshoot. With rate 1 and timer 1.3,
                // the colour flips and 0.3 carries into the next period; at most one flip happens
                // per frame.
                timer -= rate;
            }
        }
    }

    public void ShouldFlash(bool _start)
    {
        // Repeated calls with the same value do nothing; a real change restarts the timer and sets
        // the flash or resting colour immediately.
        if(_start != startFlashing)
        {
            startFlashing = _start;
            timer = 0;
            isFlashing = _start;
            sprite.defaultColor = (isFlashing) ? flashColor : normal;
            sprite.isEnabled = false;
            sprite.isEnabled = true;
        }
    }
}
