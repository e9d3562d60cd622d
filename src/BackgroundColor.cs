/*
 * Cycles a sprite's tint through m_colors, each forced to 0.4 alpha at Start.
 */
using UnityEngine;

public class BackgroundColor : MonoBehaviour
{
    public Color[] m_colors;
    public float m_switchSpeed = 0.4f;

    private float m_lastColorChange;
    private int m_actual;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_colors.Length; i++)
            m_colors[i].a = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        // The blend weight is the timer, which stays below 1 while m_switchSpeed is 0.4. Each
        // colour therefore eases in for about 0.4s before the index moves on, wrapping at the end.
        GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, m_colors[m_actual], Mathf.PingPong(m_lastColorChange, 1));
        if (m_lastColorChange > m_switchSpeed)
        {
            m_lastColorChange = 0.0f;
            if (m_actual >= (m_colors.Length - 1))
                m_actual = 0;
            else
                m_actual += 1;
        }
        else
            m_lastColorChange += Time.deltaTime;
    }
}
