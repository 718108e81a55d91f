using EduUtils.Events;
using UnityEngine;
public class TicketMouseEvent : GenericMouseEvent<TrainTicketPrefabScript>
{

}
