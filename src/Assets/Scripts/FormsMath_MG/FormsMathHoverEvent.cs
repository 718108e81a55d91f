/*
 * Binds the generic mouse-event component to hover slots, so doHoverClick receives the clicked
 * FormsMathFormNumberHover.
 */
using UnityEngine;
using EduUtils.Events;

public class FormsMathHoverEvent : GenericMouseEvent<FormsMathFormNumberHover> {

}
