/*
 * An empty MonoBehaviour whose only member is a parameterless constructor with no body.
 */
using UnityEngine;

public class AudioRecordPlay : MonoBehaviour {

    public AudioRecordPlay() {
       
    }
}
