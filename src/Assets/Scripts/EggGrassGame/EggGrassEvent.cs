/*
 * Mouse-event component typed to EggGrass, so egg click handlers receive the egg itself.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;

namespace EduUtils.ElevUtils{
	public class EggGrassEvent : GenericMouseEvent<EggGrass> {
	}
}
