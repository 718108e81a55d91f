/*
 * Mouse event component the manager attaches to each city for clicks and hovers.
 */
using EduUtils.Events;

public class CityDistanceCityEvent : GenericMouseEvent<CityDistanceCity>
{

}
