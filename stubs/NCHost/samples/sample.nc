(003 sample: lines and arcs through the host's motion formers)
N10 G17 G90 G0 X0. Y0. Z10.
N20 G1 Z-1. F200.
N30 X50.
N40 G3 X60. Y10. I0. J10.
N50 G2 X70. Y0. R10.
N60 G18 G2 X80. Z-11. I5. K-5.
N70 G19 G91 G1 Y10. Z5.
N80 G90 G53 Z100.
N90 G0 A90. B0. C45.
