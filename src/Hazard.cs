using UnityEngine;

public class Hazard : Entity
{
    // Class for MapHazards that hurt
}
