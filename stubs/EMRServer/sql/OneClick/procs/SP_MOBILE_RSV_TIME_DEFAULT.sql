-- Stand-in for OneClick's SP_MOBILE_RSV_TIME_DEFAULT, written for this project: the clinic's default hours
-- ('HHmmHHmm' terms) and slot unit code.
SELECT rsv_time_unit_div AS ReservationTimeUnitDiv, treat_time_term AS TreatTimeTerm,
       use_lunch_time_yn AS UseLunchTimeYn, lunch_time_term AS LunchTimeTerm,
       use_dinner_time_yn AS UseDinnerTimeYn, dinner_time_term AS DinnerTimeTerm, use_sunday_yn AS UseSundayYn
FROM TB_RSV_DEFAULT_TIME_TABLE
ORDER BY rsv_default_time_id
