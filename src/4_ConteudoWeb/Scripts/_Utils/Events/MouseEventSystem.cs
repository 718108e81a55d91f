/*
 * Specializes GenericMouseEvent for GameObject, so MouseEvent handlers receive a GameObject as
 * their target.
 */
using EduUtils.Common.Logging;
using UnityEngine;

namespace EduUtils.Events
{
    public class MouseEventSystem : GenericMouseEvent<GameObject> { }
}
