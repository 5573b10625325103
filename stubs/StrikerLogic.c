/* Stand-in for the native StrikerLogic match engine: each function the scripts import prints its
   name and arguments on one line of standard output. */
#include <stdio.h>
#include <stdbool.h>

static void done(void) { fflush(stdout); }

void setStatsPlayer(int idTeam, int idPlayer, float speed, float shoot, float defense, float technic, float stamina, float energy)
{ printf("setStatsPlayer(%d, %d, %g, %g, %g, %g, %g, %g)\n", idTeam, idPlayer, speed, shoot, defense, technic, stamina, energy); done(); }

void setFireBoots(int idTeam, int idPlayer, bool boots_with_fire)
{ printf("setFireBoots(%d, %d, %d)\n", idTeam, idPlayer, boots_with_fire); done(); }

void activatePowerup(int idTeam, int idPlayer, int idPowerup)
{ printf("activatePowerup(%d, %d, %d)\n", idTeam, idPlayer, idPowerup); done(); }

void setPlayerKO(int idTeam, int idPlayer)
{ printf("setPlayerKO(%d, %d)\n", idTeam, idPlayer); done(); }

void setInputsFreeKick(float x, float y, float z)
{ printf("setInputsFreeKick(%g, %g, %g)\n", x, y, z); done(); }

/* 0: first half. */
int getHalfValue(void)
{ printf("getHalfValue() = 0\n"); done(); return 0; }

void updateStateFK(void)
{ printf("updateStateFK()\n"); done(); }

void setInputsFK(float x, float y, bool push, bool push2)
{ printf("setInputsFK(%g, %g, %d, %d)\n", x, y, push, push2); done(); }

void setAccelerometer(float x, float y)
{ printf("setAccelerometer(%g, %g)\n", x, y); done(); }
