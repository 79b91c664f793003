/*
 * Treats a four-corner quad as an infinite plane plus an axis-aligned box around the corners, and
 * tests whether a step from origin to destination crosses it. The constructor takes the normal
 * from the first three corners and sets D so that points p on the plane satisfy normal·p + D = 0.
 * It then fills the box bounds through setValues. Collide classifies both points by the sign of
 * normal·p + D and, only when the signs differ, asks comparePoints whether the crossing lies
 * within the box.
 */
using UnityEngine;

public class plane {

	const int PlaneFront = 0;
	const int OnPlane 	 = 1;
	const int PlaneBack  = 2;

	Vector3 pointA ;
	Vector3 pointB ;
	Vector3 pointC ;
	Vector3 pointD ;

	Vector3 normalVector;

	float D;

	float xMin = -1000f;
	float xMax = -1000f;
	float yMin = -1000f;
	float yMax = -1000f;
	float zMin = -1000f;
	float zMax = -1000f;

	public plane(Vector3 point1, Vector3 point2, Vector3 point3, Vector3 point4){
		pointA = point1;
		pointB = point2;
		pointC = point3;
		pointD = point4;

		setValues ();

		Vector3 vector1 = point2;
		vector1 -= point1;
		Vector3 vector2 = point3;
		vector2 -= point2;


		// The first three corners must not be collinear: a zero normal puts every point on the
		// plane, and Collide then always returns false.
		normalVector = Vector3.Cross (vector1, vector2);

		normalVector = normalVector.normalized;

		D = -Vector3.Dot (pointA, normalVector);

	}

	void setValues(){
		
		xMin = pointA.x;
		if (xMin > pointB.x) {
			xMin= pointB.x;
		}
		if (xMin > pointC.x) {
			xMin= pointC.x;
		}
	 if (xMin > pointD.x) {
			xMin= pointD.x;
		}




		
		xMax = pointA.x;
		if (xMax < pointB.x) {
			xMax= pointB.x;
		}
		if (xMax < pointC.x) {
			xMax= pointC.x;
		}
		if (xMax < pointD.x) {
			xMax= pointD.x;
		}


		
		yMin = pointA.y;
		if (yMin > pointB.y) {
			yMin= pointB.y;
		}
		if (yMin > pointC.y) {
			yMin= pointC.y;
		}
		if (yMin > pointD.y) {
			yMin= pointD.y;
		}

		
		yMax = pointA.y;
		if (yMax < pointB.y) {
			yMax= pointB.y;
		}
		if (yMax < pointC.y) {
			yMax= pointC.y;
		}
		if (yMax < pointD.y) {
			yMax= pointD.y;
		}

		
		zMin = pointA.z;
		if (zMin > pointB.z) {
			zMin= pointB.z;
		}
		if (zMin > pointC.z) {
			zMin= pointC.z;
		}
		if (zMin > pointD.z) {
			zMin= pointD.z;
		}
		
		zMax = pointA.z;
		if (zMax < pointB.z) {
			zMax= pointB.z;
		}
		if (zMax < pointC.z) {
			zMax= pointC.z;
		}
		if (zMax < pointD.z) {
			zMax= pointD.z;
		}
	}

	public bool Collide(Vector3 origin, Vector3 destination){
		
		int originSide;
		int destinationSide;

		// OnPlane counts as a different side from both front and back, so a point touching the
		// plane can still reach comparePoints.
		float eqnr = Vector3.Dot (normalVector, origin) + D;

		if (eqnr > 0) {
			originSide = PlaneFront;
		} else if (eqnr < 0) {
			originSide = PlaneBack;
		} else {
			originSide = OnPlane;
		}
		
		eqnr = Vector3.Dot (normalVector, destination) + D;

		
		if (eqnr > 0) {
			destinationSide = PlaneFront;
		} else if (eqnr < 0) {
			destinationSide = PlaneBack;
		} else {
			destinationSide = OnPlane;
		}

		if (originSide == destinationSide) {
			return false;

		} else {
			return comparePoints(origin,destination);
		}
		
	}

	bool comparePoints(Vector3 origin, Vector3 destination){
		// Each test needs the origin strictly inside the box on two axes and the step crossing the
		// max of the third axis. For the side net at x = 77 only the last test can succeed, since
		// xMin equals xMax there.
		if (origin.x < xMax && origin.x > xMin && origin.y < yMax && origin.y > yMin) {
			if ((origin.z < zMax && destination.z > zMax) || (origin.z > zMax && destination.z < zMax)) {
				return true;
			}
			
		}

		if (origin.x < xMax && origin.x > xMin && origin.z < zMax && origin.z > zMin) {
			if ((origin.y < yMax && destination.y > yMax) || (origin.y > yMax && destination.y < yMax)) {
				return true;
			}
		}

		if (origin.y < yMax && origin.y > yMin && origin.z < zMax && origin.z > zMin) {
			if ((origin.x < xMax && destination.x > xMax) || (origin.x > xMax && destination.x < xMax)) {
				return true;
			}
		}		

		return false;

	}

}
