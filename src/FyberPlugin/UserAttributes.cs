/*
 * Lists user profile attributes as lowercase values: gender, ethnicity, marital status, sexual
 * orientation, connection type and education. Gender, ethnicity and education include other, and
 * orientation includes unknown.
 */
namespace FyberPlugin
{
	public enum UserGender {
		male,
        female,
		other
	}
    public enum UserEthnicity {
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other
    }
    public enum UserMaritalStatus {
        single,
        relationship,
        married,
        divorced,
        engaged
    }
    public enum UserSexualOrientation {
        straight,
        bisexual,
        gay,
        unknown
    }
    public enum UserConnection {
        wifi,
        three_g
    }
    public enum UserEducation {
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate
    }

}
