/*
 * Reacts to presses of Vuforia virtual buttons by moving scene objects in and out of place,
 * starting named animations and switching audio clips. Start registers this component with every
 * virtual button found on this object and its active children, and from then on Vuforia reports
 * each press to OnButtonPressed. That method picks the case by button name, and the names fall
 * into six groups of three (vbN1 to vbN3). In each group the first two buttons place a "D" object
 * and play one of two clips, and the third moves that object away and brings in, animates and
 * plays audio for the group's characters. Objects are moved to local (0, 20, 0) and never
 * deactivated, so later GameObject.Find calls, which only return active objects, can still find
 * them.
 */
using UnityEngine;
using Vuforia;


/// <summary>
/// Implementing IVirtualButtonEventHandler is what lets this component be passed to
/// RegisterEventHandler in Start.
/// </summary>
public class VirtualButtonEventHandler : MonoBehaviour, IVirtualButtonEventHandler
{

    /// <summary>
    /// Runs once before the first frame, so every button is registered before any press can arrive.
    /// GetComponentsInChildren with no argument skips inactive children, so buttons that are
    /// inactive at this point never get this handler, and neither do buttons added later.
    /// </summary>
    void Start()
    {
        // Register with the virtual buttons TrackableBehaviour
        VirtualButtonBehaviour[] virtualButtonBehaviours = GetComponentsInChildren<VirtualButtonBehaviour>();
        // Every button found gets the same handler instance, so one OnButtonPressed serves all
        // eighteen names below.
        for (int i = 0; i < virtualButtonBehaviours.Length; ++i)
        {
            virtualButtonBehaviours[i].RegisterEventHandler(this);
        }
    }

    /// <summary>
    /// Looks up every object by name with GameObject.Find on each press. Each named object must
    /// exist and be active, with the component being read, or the member access on the result
    /// fails. Each case sets the full state of its own group, so the order of presses inside a
    /// group does not matter.
    /// </summary>
    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
        Debug.Log("OnButtonPressed::" + vb.VirtualButtonName);

        // Names are matched exactly and case-sensitively. Any other name falls through to default
        // and changes nothing.
        switch (vb.VirtualButtonName)
        {
            // vb11 and vb12 differ only in which of e11 and e12 plays. Pressing vb12 after vb11
            // therefore swaps the clip while D1 stays at (0.15, 0, 0.2), and both cases park the
            // boy and stop e13.
            case "vb11":
                GameObject.Find("D1").transform.localPosition = new Vector3(0.15f, 0, 0.2f);
                // AudioSource.Play restarts a clip that is already playing, so pressing the same
                // button again starts e11 from the beginning.
                GameObject.Find("e11").GetComponent<AudioSource>().Play();
                GameObject.Find("e12").GetComponent<AudioSource>().Stop();
                // Sending the character to local y = 20 clears the area of the target while
                // keeping it active, so the vb13 case can still find it.
                GameObject.Find("Boy_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e13").GetComponent<AudioSource>().Stop();
                break;
            case "vb12":
                GameObject.Find("D1").transform.localPosition = new Vector3(0.15f, 0, 0.2f);
                GameObject.Find("e11").GetComponent<AudioSource>().Stop();
                GameObject.Find("e12").GetComponent<AudioSource>().Play();
                GameObject.Find("Boy_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e13").GetComponent<AudioSource>().Stop();
                break;
            // This is the reverse of vb11 and vb12: D1 is parked, both of their clips stop, and
            // the boy is placed at (0, 0, 0.15), plays boy_dance and has e13 play.
            case "vb13":
                GameObject.Find("D1").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e11").GetComponent<AudioSource>().Stop();
                GameObject.Find("e12").GetComponent<AudioSource>().Stop();
                GameObject.Find("Boy_Standard_pose").transform.localPosition = new Vector3(0, 0, 0.15f);
                // Animation.Play needs a clip named boy_dance on this object's Animation
                // component.
                GameObject.Find("Boy_Standard_pose").GetComponent<Animation>().Play("boy_dance");
                GameObject.Find("e13").GetComponent<AudioSource>().Play();
                break;

            // Group 2 follows the same pattern with D2, e21 to e23, and two characters instead of
            // one.
            case "vb21":
                GameObject.Find("D2").transform.localPosition = new Vector3(-0.1f, 0, 0.1f);
                GameObject.Find("e21").GetComponent<AudioSource>().Play();
                GameObject.Find("e22").GetComponent<AudioSource>().Stop();
                GameObject.Find("Robot_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Boy_Yeah").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e23").GetComponent<AudioSource>().Stop();
                break;
            case "vb22":
                GameObject.Find("D2").transform.localPosition = new Vector3(-0.1f, 0, 0.1f);
                GameObject.Find("e21").GetComponent<AudioSource>().Stop();
                GameObject.Find("e22").GetComponent<AudioSource>().Play();
                GameObject.Find("Robot_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Boy_Yeah").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e23").GetComponent<AudioSource>().Stop();
                break;
            // Brings in two characters at once: the robot at (0.3, -0.55, 0.3) and Boy_Yeah at
            // (-0.4, 0, 0).
            case "vb23":
                GameObject.Find("D2").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e21").GetComponent<AudioSource>().Stop();
                GameObject.Find("e22").GetComponent<AudioSource>().Stop();
                GameObject.Find("Robot_Standard_pose").transform.localPosition = new Vector3(0.3f, -0.55f, 0.3f);
                GameObject.Find("Robot_Standard_pose").GetComponent<Animation>().Play("robot_jump");
                // The speed is set through the AnimationState after Play. The state keeps the
                // value, so the current playback of robot_jump already runs 1.6 times as fast, for
                // example a 1 second clip finishes in about 0.625 seconds.
                GameObject.Find("Robot_Standard_pose").GetComponent<Animation>()["robot_jump"].speed = 1.6f;
                GameObject.Find("Boy_Yeah").transform.localPosition = new Vector3(-0.4f, 0, 0);
                GameObject.Find("Boy_Yeah").GetComponent<Animation>().Play("boy_yeah");
                GameObject.Find("e23").GetComponent<AudioSource>().Play();
                break;

            // Group 3 follows the same pattern with D3 at (0.1, 0, 0.25) and the cat.
            case "vb31":
                GameObject.Find("D3").transform.localPosition = new Vector3(0.1f, 0, 0.25f);
                GameObject.Find("e31").GetComponent<AudioSource>().Play();
                GameObject.Find("e32").GetComponent<AudioSource>().Stop();
                GameObject.Find("Cat_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e33").GetComponent<AudioSource>().Stop();
                break;
            case "vb32":
                GameObject.Find("D3").transform.localPosition = new Vector3(0.1f, 0, 0.25f);
                GameObject.Find("e31").GetComponent<AudioSource>().Stop();
                GameObject.Find("e32").GetComponent<AudioSource>().Play();
                GameObject.Find("Cat_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e33").GetComponent<AudioSource>().Stop();
                break;
            case "vb33":
                GameObject.Find("D3").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e31").GetComponent<AudioSource>().Stop();
                GameObject.Find("e32").GetComponent<AudioSource>().Stop();
                GameObject.Find("Cat_Standard_pose").transform.localPosition = new Vector3(0, 0, 0.15f);
                GameObject.Find("Cat_Standard_pose").GetComponent<Animation>().Play("cat_samba");
                GameObject.Find("e33").GetComponent<AudioSource>().Play();
                break;

            // Group 4 places D4 farther out along z, at (0, 0, 0.6), and parks both the chameleon
            // and Boy_Thinking.
            case "vb41":
                GameObject.Find("D4").transform.localPosition = new Vector3(0, 0, 0.6f);
                GameObject.Find("e41").GetComponent<AudioSource>().Play();
                GameObject.Find("e42").GetComponent<AudioSource>().Stop();
                GameObject.Find("Chameleon_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Boy_Thinking").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e43").GetComponent<AudioSource>().Stop();
                break;
            case "vb42":
                GameObject.Find("D4").transform.localPosition = new Vector3(0, 0, 0.6f);
                GameObject.Find("e41").GetComponent<AudioSource>().Stop();
                GameObject.Find("e42").GetComponent<AudioSource>().Play();
                GameObject.Find("Chameleon_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Boy_Thinking").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e43").GetComponent<AudioSource>().Stop();
                break;
            // Shows two characters with their own clips: chameleon_dance at (0.2, 0, 0) and
            // boy_think at (0, 0, 0.4).
            case "vb43":
                GameObject.Find("D4").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e41").GetComponent<AudioSource>().Stop();
                GameObject.Find("e42").GetComponent<AudioSource>().Stop();
                GameObject.Find("Chameleon_Standard_pose").transform.localPosition = new Vector3(0.2f, 0, 0);
                GameObject.Find("Chameleon_Standard_pose").GetComponent<Animation>().Play("chameleon_dance");
                GameObject.Find("Boy_Thinking").transform.localPosition = new Vector3(0, 0, 0.4f);
                GameObject.Find("Boy_Thinking").GetComponent<Animation>().Play("boy_think");
                GameObject.Find("e43").GetComponent<AudioSource>().Play();
                break;

            // Group 5 parks both Bird_Flying and the hippo while D5 is shown at (0.1, 0, 0.45).
            case "vb51":
                GameObject.Find("D5").transform.localPosition = new Vector3(0.1f, 0, 0.45f);
                GameObject.Find("e51").GetComponent<AudioSource>().Play();
                GameObject.Find("e52").GetComponent<AudioSource>().Stop();
                GameObject.Find("Bird_Flying").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Hippo_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e53").GetComponent<AudioSource>().Stop();
                break;
            case "vb52":
                GameObject.Find("D5").transform.localPosition = new Vector3(0.1f, 0, 0.45f);
                GameObject.Find("e51").GetComponent<AudioSource>().Stop();
                GameObject.Find("e52").GetComponent<AudioSource>().Play();
                GameObject.Find("Bird_Flying").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Hippo_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e53").GetComponent<AudioSource>().Stop();
                break;
            case "vb53":
                GameObject.Find("D5").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e51").GetComponent<AudioSource>().Stop();
                GameObject.Find("e52").GetComponent<AudioSource>().Stop();
                // The bird is raised to y = 0.3, unlike the other characters, which are placed at
                // y = 0.
                GameObject.Find("Bird_Flying").transform.localPosition = new Vector3(0, 0.3f, 0.2f);
                GameObject.Find("Bird_Flying").GetComponent<Animation>().Play("bird_fly");
                GameObject.Find("Hippo_Standard_pose").transform.localPosition = new Vector3(0, 0, 0.2f);
                GameObject.Find("Hippo_Standard_pose").GetComponent<Animation>().Play("hippo_sit");
                // This runs once per press, not once per frame. It turns the hippo about its local
                // up axis by Time.deltaTime degrees, for example about 0.017 degrees at 60 fps.
                // Rotate is relative, so these small turns add up over repeated vb53 presses.
                GameObject.Find("Hippo_Standard_pose").transform.Rotate(Vector3.up * Time.deltaTime);
                GameObject.Find("e53").GetComponent<AudioSource>().Play();
                break;

            // Group 6 places D6 above the target at y = 1.1, the only D object with a non-zero
            // height.
            case "vb61":
                GameObject.Find("D6").transform.localPosition = new Vector3(-0.3f, 1.1f, 0.3f);
                GameObject.Find("e61").GetComponent<AudioSource>().Play();
                GameObject.Find("e62").GetComponent<AudioSource>().Stop();
                GameObject.Find("Bird_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Cat_left_right").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e63").GetComponent<AudioSource>().Stop();
                break;
            case "vb62":
                GameObject.Find("D6").transform.localPosition = new Vector3(-0.3f, 1.1f, 0.3f);
                GameObject.Find("e61").GetComponent<AudioSource>().Stop();
                GameObject.Find("e62").GetComponent<AudioSource>().Play();
                GameObject.Find("Bird_Standard_pose").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("Cat_left_right").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e63").GetComponent<AudioSource>().Stop();
                break;
            // Places the bird and Cat_left_right on opposite sides (x = 0.4 and x = -0.4) at the
            // same depth of 0.3.
            case "vb63":
                GameObject.Find("D6").transform.localPosition = new Vector3(0, 20, 0);
                GameObject.Find("e61").GetComponent<AudioSource>().Stop();
                GameObject.Find("e62").GetComponent<AudioSource>().Stop();
                GameObject.Find("Bird_Standard_pose").transform.localPosition = new Vector3(0.4f, 0, 0.3f);
                GameObject.Find("Bird_Standard_pose").GetComponent<Animation>().Play("bird_dance");
                GameObject.Find("Cat_left_right").transform.localPosition = new Vector3(-0.4f, 0, 0.3f);
                GameObject.Find("Cat_left_right").GetComponent<Animation>().Play("cat_left_right");
                GameObject.Find("e63").GetComponent<AudioSource>().Play();
                break;
            // Unknown names, including any button registered in Start whose name is not listed,
            // end up here with no effect.
            default:
                break;
        }
    }

    /// <summary>
    /// Releasing a button changes nothing, so the objects, animations and clips set by a press stay
    /// as they are until another button of the same group is pressed.
    /// </summary>
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {

    }
}
