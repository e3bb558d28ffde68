/// <summary>
/// Names the kinds of objects in the world: buildings, cars, plain objects and solid objects.
/// </summary>
public enum ObjectType
	{
		Building,
		Car,
		Object,
		SolidObject
	}
