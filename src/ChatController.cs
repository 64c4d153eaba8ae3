using UnityEngine;

// The root component of a chat panel prefab (the dialog strip, the secret realm chat window); its children do the chat.
public class ChatController : MonoBehaviour
{
}
