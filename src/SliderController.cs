using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    private GameObject m_chicken;
    private Slider m_chickenMovement;
    private ChickenController m_chickenController;
    private bool m_isSet;

    public float m_deadZoneValue = 1.0f;
    private float m_initialValue = 5.0f;

    private float m_halfDeadZone;
    private float m_leftZone;
    private float m_rightZone;

    private void Awake() {
        m_chicken = GameObject.FindGameObjectWithTag("Player");
        m_chickenController = m_chicken.GetComponent<ChickenController>();
        // Uses the first Slider found, so the movement slider should be the only one in the scene.
        m_chickenMovement = FindObjectOfType<Slider>();
        // Setting the value to the halfway point of max and min value of the slider
        m_chickenMovement.value = m_initialValue;
        m_chickenMovement.minValue = 0;
        m_chickenMovement.maxValue = 10.0f;
        Debug.Log(m_chickenMovement.value);

        // Sets the minimum initial dead zone point to 0
        if (m_deadZoneValue < 0) {
            m_deadZoneValue = 0;
        }
        // Maximum value is 9 because there will be no point in having a deadzone of the whole scale;
        else if (m_deadZoneValue > 9) {
            m_deadZoneValue = 9;
        }

        // Half deadzone is made so that we can mathmically make our ranges both way, up and down
        m_halfDeadZone = m_deadZoneValue * 0.5f;
        // With m_deadZoneValue 1, left is 4.5 and right is 5.5, and values strictly between stop
        // the chicken. m_initialValue must stay the centre of the 0–10 range.
        m_leftZone = m_initialValue - m_halfDeadZone;
        m_rightZone = m_initialValue + m_halfDeadZone;
    }

    private void SetValue(float value) {
        m_chickenMovement.value = value;
    }

    // Update is called once per frame
    void Update() {
        if (!m_isSet) {
            // Recentred once more on the first Update, after every Awake has run.
            SetValue(m_initialValue);
            m_isSet = true;
        }

        if (m_chickenMovement.value < m_rightZone && m_chickenMovement.value > m_leftZone) {
            m_chickenController.StopMove();
        }

        // With a dead zone of 0 both bounds equal 5, so a centred slider matches both checks and
        // MoveLeft, called last, wins.
        if (m_chickenMovement.value >= m_rightZone) {
            m_chickenController.MoveRight();
        }

        if (m_chickenMovement.value <= m_leftZone) {
            m_chickenController.MoveLeft();
        }
    }

    public void NotPressed() {
        // Recentring inside the dead zone makes the next Update stop the chicken.
        m_chickenMovement.value = m_initialValue;
    }
}
