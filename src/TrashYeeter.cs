/*
 * Empty marker component; ThrowTrash uses its position as the launch point.
 */
using UnityEngine;

public class TrashYeeter : MonoBehaviour
{
}
