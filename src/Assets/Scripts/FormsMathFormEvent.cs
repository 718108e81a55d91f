/*
 * A mouse event component typed to FormsMathForm that adds nothing to GenericMouseEvent.
 */
using UnityEngine;
using EduUtils.Events;

public class FormsMathFormEvent : GenericMouseEvent<FormsMathForm>
{
}
