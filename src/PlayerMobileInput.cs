/*
 * Collects on-screen controls into the public fields Horizontal, Vertical, JumpButton, B1 and B2
 * for other code to read. Update polls each frame. The up and down buttons set Vertical to 1, -1
 * or 0, and the jump, B1 and B2 fields mirror their buttons' pressed state when assigned. The
 * final assignment makes Horizontal equal the slider value.
 */
using UnityEngine;

public class PlayerMobileInput : MonoBehaviour {

    public UISlider slider;
    public RepeatButtons left;
    public RepeatButtons right;
    public RepeatButtons up;
    public RepeatButtons down;

    public ClickedInputButton b1;
    public ClickedInputButton b2;
    public ClickedInputButton jump;

    public float Horizontal;
    public float Vertical;

    public bool JumpButton;
    public bool B1;
    public bool B2;

    bool sliderIsPressed = false; 


    
    public void ResetStates()
    {
        // Zeroes the slider and the horizontal and button states, but leaves Vertical unchanged.
        slider.sliderValue = 0;
        slider.ForceUpdate(); 

            Horizontal = 0;
        JumpButton = false;
        B1 = false;
        B2 = false;
    }


    // Use this for initialization
    void Start () {
        ResetStates();
	}

    void G_Left()
    {
    }

    void G_Right()
    {
    }

    void G_Down()
    {
        Vertical = -1;
    }

    void G_Up()
    {
        Vertical = 1;
    }

    void G_Jump()
    {
        JumpButton = true;
    }

    void G_B1()
    {
        B1 = true;
    }

    void G_B2()
    {
        B2 = true;
    }

    void OnEnable()
    {
    }
    
    void OnSliderChange(float v)
    {
        sliderIsPressed = true;
        
    }

    public void SetHorizontal(float val)
    {
   
    }


    void OnDisable()
    {
    }


    // Update is called once per frame
    void Update () {
        Horizontal = slider.sliderValue; 

        sliderIsPressed = false;

        // Neither left nor right changes Horizontal here. Any value set in this branch, including
        // 0, is replaced by the last line of Update.
        if (left != null && left.mIsPressed) 
        {
            G_Left();
        } else if (right != null && right.mIsPressed)
        {
            G_Right();
        } else {
            Horizontal = 0;
        }


        // Up takes priority when up and down are both held.
        if (up != null && up.mIsPressed)
        {
            G_Up();
        }
        else if (down != null && down.mIsPressed)
        {
            G_Down();
        } else {
            Vertical = 0;
        }


        // An unassigned button leaves its field as it was, for example a value set by G_B2.
        if(b2!= null){
             B2 = b2.mIsPressed;
        }

        if(b1!= null){
             B1 = b1.mIsPressed;
        }

        if (jump != null)
        {
            JumpButton = jump.mIsPressed;
        }

        // This last write decides the frame's Horizontal. For example, slider 0.4 with left held
        // still gives 0.4.
        Horizontal = slider.sliderValue;
	}

    void LateUpdate()
    {
    }
}
