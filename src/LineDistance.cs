/*
 * Draws a line between two transforms, both raised by lineOffset, and shows its length in a text
 * mesh a third of the way along, with a "DISTANCE" caption just above it. Start caches the
 * LineRenderer and TextMesh on this object and the caption's TextMesh, and sizes them. Update
 * recomputes everything every frame and hides the line and both texts once the raised endpoints
 * are 30 units or more apart.
 */
using UnityEngine;

public class LineDistance : MonoBehaviour {
    private LineRenderer lineRenderer;
    private TextMesh textDistance;
    private TextMesh labelDistance;

    public Transform origin;
    public Transform destination;
    public GameObject DistanceLabel;

    float distance;
    float labelScale = 0.4f;
    float lineWidth = 0.02f;
    float textScale = 0.02f;

    Vector3 labelOffset = new Vector3(0f, 0.2f, 0f);
    Vector3 lineOffset = new Vector3(0f, 0.5f, 0f);
    Vector3 textOffset = new Vector3(0f, 0.1f, 0f);

    float maxDistance = 30f;

    void Start () {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetWidth(lineWidth, lineWidth);
        textDistance = GetComponent<TextMesh>();
        textDistance.transform.localScale = new Vector3(textScale, textScale, textScale);

        labelDistance = DistanceLabel.GetComponent<TextMesh>();
        labelDistance.fontSize = 100;
        labelDistance.transform.localScale = new Vector3(labelScale, labelScale, labelScale);
        labelDistance.text = string.Empty;
    }

    void Update () {
        Vector3 originLine = origin.position + lineOffset;
        Vector3 destinationLine = destination.position + lineOffset;

        // Both endpoints get the same offset, so this equals the distance between the two
        // transforms themselves.
        distance = Vector3.Distance(originLine, destinationLine);
        if (distance < maxDistance) {
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(0, originLine);
            lineRenderer.SetPosition(1, destinationLine);

            // Under 10 units one decimal is shown, e.g. 7.46 gives "7.5m"; from 10 up it is
            // rounded, e.g. 12.6 gives "13m".
            if (distance < 10f) {
                textDistance.text = distance.ToString("F1") + "m";
            } else {
                textDistance.text = distance.ToString("F0") + "m";
            }

            // a third of the way along the line
            float m = Mathf.Lerp(0f, distance, 0.33f);
            // With distance 9, m is 2.97, so the point lies 2.97 units from the origin end toward
            // the destination.
            Vector3 pointOnLine = m * Vector3.Normalize(destinationLine - originLine) + originLine;

            textDistance.transform.position = pointOnLine + textOffset;
            // LookAt aims the text's forward at the origin end, and the 180 degree turn flips it
            // so the text reads correctly when seen from that end.
            textDistance.transform.LookAt(originLine);            
            textDistance.transform.rotation *= Quaternion.Euler(0, 180, 0);

            // The caption follows the distance text every frame, staying 0.2 units above it.
            labelDistance.transform.position = textDistance.transform.position + labelOffset;
            labelDistance.text = "DISTANCE";

        } else {
            lineRenderer.enabled = false;
            textDistance.text = string.Empty;
            labelDistance.text = string.Empty;
        }
    }

}
